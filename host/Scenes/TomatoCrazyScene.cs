using System.Collections.Generic;
using Lemon;
using Spine.Unity;
using TMPro;
using TomatoCrazy;
using TomatoCrazy.UI;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.FsmSystem;
using VelvaLin.SceneTransitionerSystem;
using VelvaLin.UI.ProgressSystem;
using VelvaLin.WindowSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>Tomato Crazy: the mode and its graph; the world (camera size 8): walls tagged "Wall" at the screen's edges, the gun "Gun" (barrel at (0, -5))
    /// with its slingshot, the bullet prefab (radius 0.5, on Ignore Raycast), the boss prefab (2×2 trigger, HP shared with the HP bar) spawned at (0, 4) by the
    /// threat generator, the lobby's tomato; the UI: Back, CoinDisplayer, the lobby (Play), the playing panel (HpBar, TextTimer, TimerBar, TextBullet, AddTime, AddBullet),
    /// the "time out" text, the jump scare, the win and lose popups, and the loading screen if the game started here.</summary>
    public static class TomatoCrazyScene
    {
        public const string Name = ConstantKey.SCENE.TomatoCrazy;

        /// <summary>
        /// Unity's built-in layer 2, "Ignore Raycast". The bullet and the boss go on it, so
        /// raycasts that use the default layer mask pass through them.
        /// </summary>
        const int IgnoreRaycast = 2;

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            var camera = B.Camera(8f);
            var canvas = B.Canvas();
            // One instance goes to both the boss prefab and the HP bar's Progressor, so the bar
            // reads the same object the boss holds.
            var hpData = ScriptableObject.CreateInstance<NumberProgressableData<int>>();

            // The flag is raised only while the bullet and boss are built, and lowered before any
            // scene object is added. New scene objects belong after it is lowered.
            Engine.BuildingAsset = true;
            var bullet = B.Add<Bullet>("Bullet");
            bullet.gameObject.layer = IgnoreRaycast;
            bullet.moveSpeed = 6f;
            bullet.damage = 1f;
            bullet.maxNumberBounceWall = 3;
            bullet.visual = B.Add<SpriteRenderer>("Visual", bullet.transform).transform;
            bullet.visual.GetComponent<SpriteRenderer>().sprite = Sprite.Blank("bullet");
            bullet.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
            bullet.GetComponent<CircleCollider2D>().isTrigger = true;
            // Unity reports 2D trigger contacts only when one side has a Rigidbody2D. The walls
            // and the boss have none, so this body is what lets the bullet register them.
            // Kinematic keeps gravity and collisions from moving it.
            bullet.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            bullet.hitSfx = AudioSetup.Asset("crazy_hit", "SFX", 0.3f);

            var boss = B.Add<TomatoCrazyThreatWrapper>("Boss");
            boss.gameObject.layer = IgnoreRaycast;
            boss.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("crazy_boss");
            var bossCollider = boss.gameObject.AddComponent<BoxCollider2D>();
            bossCollider.size = new Vector2(2f, 2f);
            bossCollider.isTrigger = true;
            B.Set(boss, "threatIndex", 1);
            B.Set(boss, "hpData", hpData);
            Engine.BuildingAsset = false;

            var walls = B.Add<ScreenBorderColliderInWorld>("Walls");
            // Walls are 1 unit thick and 20 long. Camera size 8 gives a view 16 units tall, and 9
            // wide on a 1080×1920 screen, so 20 spans either edge.
            B.Set(walls, "wallLeft", Wall("WallLeft", walls.transform, new Vector2(1f, 20f)));
            B.Set(walls, "wallRight", Wall("WallRight", walls.transform, new Vector2(1f, 20f)));
            B.Set(walls, "wallTop", Wall("WallTop", walls.transform, new Vector2(20f, 1f)));
            B.Set(walls, "wallBottom", Wall("WallBottom", walls.transform, new Vector2(20f, 1f)));

            var generator = B.Add<TomatoCrazyThreatGenerator>("ThreatGenerator");
            generator.bossThreatPrefab = boss;
            var bossSpawnPoint = B.Object("BossSpawnPoint").transform;
            // The spawn point at (0, 4) and the gun at (0, -5) both lie inside the ±8 vertical
            // view of the size-8 camera.
            bossSpawnPoint.position = new Vector3(0, 4f, 0);

            var tomato = B.Add<TomatoCrazyCharacter>("Tomato");
            tomato.transform.position = new Vector3(0, 2f, 0);
            tomato.skeletonAnimation = tomato.gameObject.AddComponent<SkeletonAnimation>();

            var gun = B.Add<Gun>("Gun");
            gun.transform.position = new Vector3(0, -5f, 0);
            // The gun starts inactive, so Unity runs no Awake or Update on its components until it
            // is activated.
            gun.gameObject.SetActive(false);
            // The barrel is the gun's own transform, so shots start at (0, -5).
            gun.barrel = gun.transform;
            gun.bulletPrefab = bullet;
            gun.maxElongation = 1.5f;
            gun.bulletHolder = B.Object("BulletHolder", gun.transform).transform;
            gun.bulletHolder.gameObject.SetActive(false);
            B.Set(gun, "fireSfx", AudioSetup.Asset("crazy_fire", "SFX", 0.3f));
            gun.slingshotVisual = Slingshot(gun.transform);

            var mode = B.Add<TomatoCrazyMode>("TomatoCrazyMode");
            B.Set(mode, "mainGraph", new FsmGraph());
            B.Set(mode, "currentLevel", 1);
            B.Set(mode, "maxPlayingTime", 30f);
            B.Set(mode, "tomatoCharacter", tomato);
            B.Set(mode, "gun", gun);
            B.Set(mode, "bossSpawnPoint", bossSpawnPoint);
            B.Set(mode, "textLevel", Text("TextLevel", canvas, "", -200, 860));
            B.Set(mode, "coinDisplayer", MoneySetup.CoinDisplay(canvas));
            // The button helper takes only a y. The x and size are set on its RectTransform
            // afterwards, and the y passed here is repeated there.
            var back = MoneySetup.Button("Back", canvas, "Back", 860);
            ((RectTransform)back.transform).anchoredPosition = new Vector2(-380, 860);
            ((RectTransform)back.transform).sizeDelta = new Vector2(240, 120);
            B.Set(mode, "buttonBack", back);

            var lobby = B.Rect("LobbyUI", canvas, 1080, 400, 0, -600);
            B.Set(mode, "lobbyUI", lobby.gameObject);
            B.Set(mode, "buttonPlay", MoneySetup.Button("Play", lobby, "Play", 0));

            var playing = B.Rect("PlayingUI", canvas, 1080, 300, 0, 680);
            // The panel is built inactive, and its children with it.
            playing.gameObject.SetActive(false);
            B.Set(mode, "playingUI", playing.gameObject);
            B.Set(mode, "progressorBossHpBar", HpBar(playing, hpData));
            B.Set(mode, "textPlayingTimer", Text("TextTimer", playing, "", -300, 0));
            var timerBar = B.Rect("TimerBar", playing, 300, 30, -300, -60).gameObject.AddComponent<Image>();
            B.Set(mode, "imagePlayingTimer", timerBar);
            B.Set(mode, "textCurrentBulletAmount", Text("TextBullet", playing, "", 300, 0));
            // The "+10s" and "+10" strings are only label text; nothing here sets the amounts
            // added.
            B.Set(mode, "buttonAddPlayingTimeByAds", AdsButton("AddTime", playing, -300, "+10s", mode, "textValueAddPlayingTimeByAds"));
            B.Set(mode, "buttonAddBulletByAds", AdsButton("AddBullet", playing, 300, "+10", mode, "textValueAddBulletByAds"));

            var timeout = Text("TextTimeout", canvas, "Time is running out!", 0, 300);
            timeout.gameObject.SetActive(false);
            B.Set(mode, "textTimeout", timeout);

            var jumpScare = B.Rect("JumpScare", canvas, 1080, 1920).gameObject.AddComponent<JumpScare>();
            jumpScare.body = jumpScare.gameObject.AddComponent<Image>();
            jumpScare.body.sprite = Sprite.Blank("crazy_jump_scare");
            // An empty array, not null, so the jump scare gets no tweens.
            B.Set(jumpScare, "animations", new DG.Tweening.DOTweenAnimation[0]);
            B.Set(mode, "jumpScare", jumpScare);

            var popupLose = B.Popup<PopupLoseTomatoCrazyMode>(canvas, out var loseContent);
            B.Set(popupLose, "textCoin", Text("TextLoseCoin", loseContent, "", 0, 300));
            B.Set(popupLose, "buttonReplay", MoneySetup.Button("Replay", loseContent, "Replay", 0));
            B.Set(popupLose, "buttonHome", MoneySetup.Button("Home", loseContent, "Home", -200));
            B.Set(mode, "popupLose", popupLose);

            var popupWin = B.Popup<PopupWinTomatoCrazyMode>(canvas, out var winContent);
            B.Set(popupWin, "textCoin", Text("TextWinCoin", winContent, "", 0, 400));
            B.Set(popupWin, "textBullet", Text("TextWinBullet", winContent, "", 0, 300));
            B.Set(popupWin, "textPlayingTime", Text("TextWinTime", winContent, "", 0, 200));
            B.Set(popupWin, "buttonNext", MoneySetup.Button("Next", winContent, "Next", 0));
            B.Set(popupWin, "buttonHome", MoneySetup.Button("Home", winContent, "Home", -200));
            B.Set(mode, "popupWin", popupWin);

            B.Set(mode, "bgMusic", AudioSetup.Asset("crazy_music", "Music", 30f));
            B.Set(mode, "winSfx", AudioSetup.Asset("crazy_win", "SFX"));
            B.Set(mode, "timeOutSfx", AudioSetup.Asset("crazy_time_out", "SFX"));

            CheatSetup.Crazy(mode, canvas);
            // This scene builds the loading screen only when no SceneTransitioner.Default exists
            // yet. Otherwise LoadingScreen is not called.
            if (SceneTransitioner.Default == null)
                HomeScene.LoadingScreen();
        }

        /// <summary>A wall the bullets bounce off (placed at the screen's edge by ScreenBorderColliderInWorld).</summary>
        static Transform Wall(string name, Transform parent, Vector2 size)
        {
            var wall = B.Add<HitWall>(name, parent);
            // The tag must exist in the project's tag list, or assigning it throws. The wall's
            // collider stays solid, not a trigger.
            wall.tag = "Wall";
            wall.gameObject.AddComponent<BoxCollider2D>().size = size;
            B.Set(wall, "animator", wall.gameObject.AddComponent<Animator>());
            return wall.transform;
        }

        /// <summary>The slingshot on the gun: two posts, the pad (kinematic) and the rubber bands from the posts to the pad.</summary>
        static SlingshotVisual Slingshot(Transform gun)
        {
            var visual = B.Add<SlingshotVisual>("Slingshot", gun);
            var pad = B.Object("Pad", visual.transform).transform;
            // Posts sit 0.6 either side of the gun and 0.5 above it. The pad anchors sit 0.2
            // either side of the pad.
            B.Set(visual, "bodyLeftAnchorPoint", Point("PostLeft", visual.transform, -0.6f, 0.5f));
            B.Set(visual, "bodyRightAnchorPoint", Point("PostRight", visual.transform, 0.6f, 0.5f));
            B.Set(visual, "pad", pad);
            // The Rigidbody2D is added before the SpringJoint2D, which needs one on the same
            // object.
            B.Set(visual, "padRigidbody", pad.gameObject.AddComponent<Rigidbody2D>());
            B.Set(visual, "padSpringJoint", pad.gameObject.AddComponent<SpringJoint2D>());
            B.Set(visual, "padLeftAnchorPoint", Point("PadLeft", pad, -0.2f, 0f));
            B.Set(visual, "padRightAnchorPoint", Point("PadRight", pad, 0.2f, 0f));
            B.Set(visual, "rubberBandLeft", Band("RubberBandLeft", visual.transform));
            B.Set(visual, "rubberBandRight", Band("RubberBandRight", visual.transform));
            return visual;
        }

        static Transform Point(string name, Transform parent, float x, float y)
        {
            var point = B.Object(name, parent).transform;
            point.localPosition = new Vector3(x, y, 0);
            return point;
        }

        static LineRenderer Band(string name, Transform parent)
        {
            var band = B.Add<LineRenderer>(name, parent);
            // Two points, so each band is a single segment.
            band.positionCount = 2;
            return band;
        }

        /// <summary>The boss's HP bar: a Progressor showing the HP data, filling an image.</summary>
        static Progressor HpBar(Transform parent, ProgressableData data)
        {
            var bar = B.Rect("HpBar", parent, 800, 40, 0, 100);
            var fill = bar.gameObject.AddComponent<Image>();
            var target = bar.gameObject.AddComponent<ProgressTargetImage>();
            target.targetProgress = TargetProgress.Progress;
            target.image = fill;
            // The image and its target sit on the bar itself. The Progressor is a child and
            // reaches them only through its target list.
            var progressor = B.Add<Progressor>("Progressor", bar);
            B.Set(progressor, "listProgressTarget", new List<ProgressTarget> { target });
            B.Set(progressor, "data", data);
            return progressor;
        }

        /// <summary>
        /// valueField names the mode's field that receives the value label. The button's own
        /// caption is always "Ad".
        /// </summary>
        static Button AdsButton(string name, Transform parent, float x, string value, TomatoCrazyMode mode, string valueField)
        {
            var button = MoneySetup.Button(name, parent, "Ad", -150);
            ((RectTransform)button.transform).anchoredPosition = new Vector2(x, -150);
            ((RectTransform)button.transform).sizeDelta = new Vector2(300, 140);
            B.Set(mode, valueField, Text("Value", button.transform, value, 0, -60));
            return button;
        }

        static TextMeshProUGUI Text(string name, Transform parent, string text, float x, float y)
        {
            var label = B.Rect(name, parent, 500, 100, x, y).gameObject.AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

    }
}
