/*
 * Builds the Lemon Invaders scene in code. Audio, ads, the loading screen, the camera and canvas
 * come first, then the shared Lemon round fields and the Invaders texts on the manager. After that
 * come the world parts: walls, stones spawner, player and launcher, which are cross-wired so that
 * one KnifePick is shared by the player, the manager and the boosters. Enemy, boss, stone, bullet,
 * pickup, guide dot and blood objects are built while Engine.BuildingAsset is true. The player is
 * built in the scene and, after all wiring is done, handed to its pool as the last step.
 */
using Lemon;
using LemonInvaders;
using LemonInvaders.UI;
using LemonTrap;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.SceneTransitionerSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>Lemon Invaders: the manager over its UI (the shared Lemon round, Wave and EnemyText texts, KnifeCount, the boosters Slow, AddKnife,
    /// Upgrade, FindWay with SlowCount and UpgradeCount), the background, the walls (Walls/Top, Left, Right set to the camera's edges, and the Floor,
    /// all on "Ground"), the stones spawner, the launcher (Launcher: Knife dragged, Direction below it, GuideLine), the player waiting in its pool
    /// "Player" (Body, effects, Hitbox, KnifeFire), and the prefabs: KnifeBullet, KnifePickup, LemonEnemy (bodies Level1..Level3), LemonBoss
    /// (BossHealth slider), Stone. The world is 45 x 80 units (camera size 40).</summary>
    public static class LemonInvadersScene
    {
        public const string Name = ConstantKey.SCENE.LemonInvaders;

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            if (SceneTransitioner.Default == null)
                HomeScene.LoadingScreen();
            // An orthographic size of 40 is half the view height, which gives the 80-unit height
            // that the wall positions below are laid out for.
            B.Camera(40f);
            var bg = B.Add<SpriteRenderer>("Background");
            bg.sprite = Sprite.Blank("invaders_bg");
            // The background colour has alpha 0, so the sprite draws fully transparent until its
            // colour is changed.
            bg.color = new Color(0, 0, 0, 0);
            var canvas = B.Canvas();

            var manager = B.Rect("LemonInvadersManager", canvas, 1080, 1920).gameObject.AddComponent<LemonInvadersManager>();
            var ui = manager.transform;
            // Round fills the shared LemonManager fields first. The texts that follow are specific
            // to Invaders and use the same UI parent.
            LemonRoundSetup.Round(manager, canvas, LemonGameType.Invaders, "Drag the knife, let go to throw it: stop the lemons before they reach you!");
            B.Set(manager, "bg", bg);
            B.Set(manager, "waveText", LemonRoundSetup.Text("Wave", ui, "", 0, 560));
            var enemyText = LemonRoundSetup.Text("EnemyText", ui, "", 0, 460);
            enemyText.gameObject.SetActive(false);
            B.Set(manager, "enemyText", enemyText);
            // PlayerUpgrades is created with its component but is not passed to anything here.
            B.Object("PlayerUpgrades").AddComponent<PlayerInvadersPickUpgrade>();

            // The order matters. Player must run before player.GetComponent<KnifeThrower>() is
            // read, and the KnifePick from Launcher is needed by the player, the manager and
            // Boosters.
            Walls();
            var stones = B.Add<FlashingStonesSpawner>("Stones");
            var player = Player();
            var knifePick = Launcher(ui);
            B.Set(player.GetComponent<KnifeThrower>(), "knifePick", knifePick);
            B.Set(manager, "knifePick", knifePick);
            B.Set(manager, "player", player);
            B.Set(manager, "flashingStonesSpawner", stones);
            Boosters(ui, knifePick, player);

            // Launcher raises and clears this same flag itself. It therefore runs before this
            // block, because calling it inside the block would clear the flag before the enemy and
            // boss were built.
            Engine.BuildingAsset = true;
            B.Set(manager, "lemonEnemyPrefab", Enemy());
            B.Set(manager, "lemonBossPrefab", Boss());
            // The stone spins through AutoRotate at speed 90 and is given to the spawner as a
            // GameObject, not as the component.
            var stone = B.Add<AutoRotate>("Stone");
            B.Set(stone, "speed", 90f);
            stone.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("flashing_stone");
            B.Set(stones, "stonePrefab", stone.gameObject);
            Engine.BuildingAsset = false;
            // Every reference to the player is set before it goes back into the "Player" pool,
            // where it waits after the build.
            PoolExtensions.FindPool("Player").Despawn(player.gameObject);
        }

        static GameObject Wall(string name, Transform parent, Vector2 position, Vector2 size)
        {
            // A wall is a BoxCollider2D on its own object, placed in world space and on the
            // "Ground" layer. It has no Rigidbody2D, so it acts as a static collider.
            var wall = B.Add<BoxCollider2D>(name, parent);
            wall.size = size;
            wall.transform.position = position;
            wall.gameObject.layer = LayerMask.NameToLayer("Ground");
            return wall.gameObject;
        }

        static void Walls()
        {
            var border = B.Add<SetupBorder>("Walls");
            // The top wall at y 40 and the floor at -40 are 60 wide and reach past the side walls
            // at x ±22.5, which are 100 tall. The four pieces overlap at the corners and enclose
            // the 45 by 80 view. The floor is not passed to SetupBorder.
            B.Set(border, "wallTop", Wall("Top", border.transform, new Vector2(0, 40), new Vector2(60, 4)));
            B.Set(border, "wallLeft", Wall("Left", border.transform, new Vector2(-22.5f, 0), new Vector2(4, 100)));
            B.Set(border, "wallRight", Wall("Right", border.transform, new Vector2(22.5f, 0), new Vector2(4, 100)));
            Wall("Floor", border.transform, new Vector2(0, -40), new Vector2(60, 4));
        }

        static SpriteRenderer Sprite2D(string name, Transform parent, string sprite, bool active = true)
        {
            var renderer = B.Add<SpriteRenderer>(name, parent);
            renderer.sprite = Sprite.Blank(sprite);
            renderer.gameObject.SetActive(active);
            return renderer;
        }

        /// <summary>The player at the bottom: its body and effects, the hitbox enemies end the round on, and the point picked-up knives come to.</summary>
        static PlayerInvadersBase Player()
        {
            // The player sits at y -34, six units above the bottom edge of the view at -40.
            var player = B.Add<PlayerInvadersBase>("Player");
            player.transform.position = new Vector3(0, -34f);
            player.gameObject.AddComponent<CommonController>();
            var body = Sprite2D("Body", player.transform, "invaders_lemon");
            B.Set(player, "bodyPlayer", new[] { body.gameObject });
            B.Set(player, "hitEffect", Sprite2D("HitEffect", player.transform, "invaders_hit", false).gameObject);
            B.Set(player, "dieEffect", Sprite2D("DieEffect", player.transform, "invaders_die", false).gameObject);
            B.Set(player, "dieEffect1", Sprite2D("DieEffect1", player.transform, "invaders_die1", false).gameObject);

            // The hitbox is a trigger of radius 3 with a kinematic Rigidbody2D. Unity reports 2D
            // trigger contacts only when at least one of the two objects has a Rigidbody2D, and
            // the enemy prefabs carry none.
            var hitbox = B.Add<CircleCollider2D>("Hitbox", player.transform);
            hitbox.radius = 3f;
            hitbox.isTrigger = true;
            hitbox.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            var playerHitbox = hitbox.gameObject.AddComponent<PlayerInvadersHitbox>();
            B.Set(playerHitbox, "player", player);
            B.Set(playerHitbox, "soundHitEnemy", AudioSetup.Asset("invaders_hit_enemy", "SFX"));
            B.Set(player, "collider", hitbox);

            var thrower = player.gameObject.AddComponent<KnifeThrower>();
            // KnifeFire is offset by (3, 2) from the player, which puts it at (3, -32) in world
            // space.
            thrower.knifeFire = B.Object("KnifeFire", player.transform);
            thrower.knifeFire.transform.localPosition = new Vector3(3f, 2f);
            return player;
        }

        /// <summary>The launcher above the player: the knife in it follows the drag, the direction point below aims it; the knife bullet and pickup prefabs.</summary>
        static KnifePick Launcher(Transform ui)
        {
            var pick = B.Add<KnifePick>("Launcher");
            // The launcher sits at y -26, eight units above the player. Its Direction child is at
            // local -10, so world y -36, which is below the player.
            pick.transform.position = new Vector3(0, -26f);
            B.Set(pick, "knifeAvatarObj", Sprite2D("KnifeAvatar", pick.transform, "invaders_knife_stack").gameObject);
            B.Set(pick, "knifeFollowMove", Sprite2D("Knife", pick.transform, "invaders_knife", false).gameObject);
            var direction = B.Object("Direction", pick.transform);
            direction.transform.localPosition = new Vector3(0, -10f);
            B.Set(pick, "directionObj", direction);
            B.Set(pick, "knifeCountText", LemonRoundSetup.Text("KnifeCount", ui, "", -400, -860));
            var target = Sprite2D("TargetGuide", pick.transform, "invaders_target", false);
            B.Set(pick, "targetGuide", target.transform);
            var guideLine = B.Add<GuideLine>("GuideLine", pick.transform);

            Engine.BuildingAsset = true;
            // The guide dot is built with no parent while the flag is raised. The nested Set gives
            // the Guide its dot, and the result of that Set is what becomes guidePrefab.
            var dot = Sprite2D("Guide", null, "invaders_guide_dot");
            B.Set(guideLine, "guidePrefab", B.Set(dot.gameObject.AddComponent<Guide>(), "dot", dot));
            B.Set(pick, "guideLine", guideLine);

            // The bullet is a trigger circle of radius 1.5 with a kinematic Rigidbody2D. It has
            // damage 1, maxBounce 2, and separate sounds for wall hits, throws and background
            // hits.
            var bullet = B.Add<KnifeBullet>("KnifeBullet");
            bullet.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("invaders_knife");
            bullet.gameObject.AddComponent<CircleCollider2D>().radius = 1.5f;
            bullet.GetComponent<CircleCollider2D>().isTrigger = true;
            bullet.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            B.Set(bullet, "damage", 1);
            B.Set(bullet, "maxBounce", 2);
            B.Set(bullet, "hitEffect", Sprite2D("KnifeHit", null, "invaders_knife_hit").gameObject);
            B.Set(bullet, "soundKnifeHit", AudioSetup.Asset("invaders_knife_wall", "SFX"));
            B.Set(bullet, "soundInitKnife", AudioSetup.Asset("invaders_knife_throw", "SFX"));
            B.Set(bullet, "soundKnifeHitBg", AudioSetup.Asset("invaders_knife_hit", "SFX"));
            B.Set(pick, "knifeBulletPrefab", bullet.gameObject);

            var pickup = B.Add<KnifeController>("KnifePickup");
            pickup.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("invaders_knife_pickup");
            B.Set(pick, "knifePrefab", pickup.gameObject);
            Engine.BuildingAsset = false;
            return pick;
        }

        static void Boosters(Transform ui, KnifePick knifePick, PlayerInvadersBase player)
        {
            // The booster panel covers the full screen. On the left, Slow is at (-430, -300) with
            // its count 100 units above it, and AddKnife is at -600. On the right, FindWay is at
            // (430, -300) and Upgrade is at -600 with its count at -500.
            var booster = B.Rect("Boosters", ui, 1080, 1920).gameObject.AddComponent<LemonBooster>();
            var b = booster.transform;
            B.Set(booster, "buttonSnow", LemonRoundSetup.Button("Slow", b, "Slow", -430, -300));
            B.Set(booster, "slowTimeCountText", LemonRoundSetup.Text("SlowCount", b, "", -430, -200));
            B.Set(booster, "buttonAddKnife", LemonRoundSetup.Button("AddKnife", b, "+2 knives", -430, -600));
            B.Set(booster, "buttonUpgrade", LemonRoundSetup.Button("Upgrade", b, "Upgrade", 430, -600));
            B.Set(booster, "upgradeTimeCountText", LemonRoundSetup.Text("UpgradeCount", b, "", 430, -500));
            B.Set(booster, "buttonFindWay", LemonRoundSetup.Button("FindWay", b, "Find way", 430, -300));
            // The booster panel receives the same KnifePick and player instances that the manager
            // holds.
            B.Set(booster, "knifePickControler", knifePick);
            B.Set(booster, "player", player);
        }

        /// <summary>An enemy with a body per level (level 1 to 3), each slower than the one before, walking at its target.</summary>
        static GameObject Enemy()
        {
            // An enemy gets a trigger of radius 3 and a MoveToWard speed of 6. It then gets three
            // inactive level bodies, with speedEnemy in the same order, so Level2 at index 1 pairs
            // with 5.
            var enemy = B.Add<LemonEnemy>("LemonEnemy");
            Fighter(enemy, 3f, 6f);
            var bodies = new GameObject[3];
            for (int i = 0; i < bodies.Length; i++)
                bodies[i] = Sprite2D("Level" + (i + 1), enemy.transform, "invaders_enemy" + (i + 1), false).gameObject;
            B.Set(enemy, "bodyEnemy", bodies);
            B.Set(enemy, "speedEnemy", new[] { 6f, 5f, 4f });
            return enemy.gameObject;
        }

        /// <summary>The boss: one body, a health bar, the hit box its blood shows on, and its sounds.</summary>
        static GameObject Boss()
        {
            var boss = B.Add<LemonBoss>("LemonBoss");
            // The boss gets a radius of 5 and a MoveToWard speed of 3. Its single body stays
            // active and outside bodyEnemy, which, like speedEnemy, is given an empty array.
            Fighter(boss, 5f, 3f);
            Sprite2D("Body", boss.transform, "invaders_boss");
            B.Set(boss, "bodyEnemy", new GameObject[0]);
            B.Set(boss, "speedEnemy", new float[0]);
            // The health slider is an 8 by 1 rect six units above the boss's centre. It cannot be
            // interacted with and starts hidden.
            var health = B.Rect("BossHealth", boss.transform, 8, 1, 0, 6).gameObject.AddComponent<Slider>();
            health.interactable = false;
            health.gameObject.SetActive(false);
            B.Set(boss, "healthSlider", health);
            B.Set(boss, "hitBox", B.Object("HitBox", boss.transform));
            B.Set(boss, "soundBossHit", AudioSetup.Asset("invaders_boss_hit", "SFX"));
            B.Set(boss, "soundInitBoss", AudioSetup.Asset("invaders_boss_init", "SFX", 2f));
            return boss.gameObject;
        }

        static void Fighter(EnemyBase enemy, float radius, float speed)
        {
            // MoveToWard and the enemy are given references to each other. The blood object is
            // built with no parent, and Enemy and Boss both call this only while
            // Engine.BuildingAsset is true.
            enemy.gameObject.AddComponent<CommonController>();
            enemy.gameObject.AddComponent<CircleCollider2D>().radius = radius;
            enemy.GetComponent<CircleCollider2D>().isTrigger = true;
            var move = enemy.gameObject.AddComponent<MoveToWard>();
            B.Set(move, "speed", speed);
            B.Set(move, "enemyBase", enemy);
            B.Set(enemy, "moveToWard", move);
            B.Set(enemy, "bloodPrefab", Sprite2D("Blood", null, "invaders_blood").gameObject);
        }
    }
}
