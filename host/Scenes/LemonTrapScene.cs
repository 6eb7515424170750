/*
 * Builds the Lemon Trap scene in code: audio and ads first, then the camera, background and
 * canvas, then the LemonTrapManager with its round, help button, red overlay and hidden result
 * screens, and then the draggable lemon from Player(). Trap<T> makes each trap prefab. It gives
 * the trap a hidden warning sprite, a hidden trigger body and its spawn spots, then registers it
 * at Resources "Pool/<type>". All trap building happens while Engine.BuildingAsset is set. The
 * laser gets its LineRenderer beam after Trap returns it.
 */
using Lemon;
using LemonTrap;
using LemonTrap.UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AudioSystem;
using VelvaLin.SceneTransitionerSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>Lemon Trap: the manager over its UI (the shared Lemon round, help button Help, red overlay), the background, the lemon (Player:
    /// Body, effects, Tutorial hand, and Rig/Center/Hitbox/Touch holding the hitbox and the drag), and the trap prefabs in their pools
    /// (Resources "Pool/&lt;PoolItemType&gt;": knife, meteorite and saw fly at the lemon, fire and laser stay), each a warning then a body.</summary>
    public static class LemonTrapScene
    {
        public const string Name = ConstantKey.SCENE.LemonTrap;

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            // HomeScene.LoadingScreen runs only when SceneTransitioner.Default is null; an
            // existing transitioner is left as it is.
            if (SceneTransitioner.Default == null)
                HomeScene.LoadingScreen();
            B.Camera();
            var bg = B.Add<SpriteRenderer>("Background");
            bg.sprite = Sprite.Blank("trap_bg");
            var canvas = B.Canvas();

            // The manager sits on a 1080 by 1920 rect under the canvas, and its transform (ui) is
            // the parent of the help button, the overlay and the screens below.
            var manager = B.Rect("LemonTrapManager", canvas, 1080, 1920).gameObject.AddComponent<LemonTrapManager>();
            var ui = manager.transform;
            LemonRoundSetup.Round(manager, canvas, LemonGameType.Trap, "Drag the lemon away from the traps until the time is up!");
            manager.bg = bg;
            B.Set(manager, "helpButton", LemonRoundSetup.Button("Help", ui, "Help", 400, -860));
            var overlay = B.Rect("RedOverlay", ui, 1080, 1920).gameObject.AddComponent<Image>();
            overlay.color = new Color(1, 0, 0, 0.3f);
            overlay.gameObject.SetActive(false);
            B.Set(manager, "overlayRed", overlay);
            // Each string is both the object's name and the manager field it is set into. Each
            // screen is a zero-size rect whose CanvasGroup alpha of 0 keeps it invisible.
            foreach (var screen in new[] { "buttonReplay", "screenWin", "screenWinIncentify", "screenLose", "screenLoseIncentify", "screenHomeIncentify" })
            {
                var go = B.Rect(screen, ui, 0, 0).gameObject;
                go.AddComponent<CanvasGroup>().alpha = 0f;
                B.Set(manager, screen, go);
            }
            B.Set(manager, "playerMove", Player());

            Resources.Register("3/KitaArrow", AudioSetup.Asset("trap_arrow", "SFX"));
            Resources.Register("3/KitaThunder", AudioSetup.Asset("trap_thunder", "SFX"));
            Resources.Register("TRAP/End", AudioSetup.Asset("trap_end", "SFX", 2f));
            // The burst sprite and all five trap prefabs, with the laser's beam, are built between
            // here and the clearing of the flag at the end.
            Engine.BuildingAsset = true;
            var burst = B.Add<SpriteRenderer>("TrapBurst");
            burst.sprite = Sprite.Blank("trap_burst");
            // Spots are local positions under each trap: spots is a 3 by 3 grid (x -1.5, 0, 1.5 by
            // y -2, 0, 2), top is a row of three at y 4.5, and sides holds (-2.5, -1) and (2.5,
            // 1).
            var spots = new[] { new Vector2(-1.5f, -2f), new Vector2(0, -2f), new Vector2(1.5f, -2f), new Vector2(-1.5f, 0), new Vector2(0, 0), new Vector2(1.5f, 0), new Vector2(-1.5f, 2f), new Vector2(0, 2f), new Vector2(1.5f, 2f) };
            var top = new[] { new Vector2(-1.5f, 4.5f), new Vector2(0, 4.5f), new Vector2(1.5f, 4.5f) };
            var sides = new[] { new Vector2(-2.5f, -1f), new Vector2(2.5f, 1f) };
            // The arguments are warning time, spots, body collider size and speed. The knife's
            // speed of 0 means it gets no TrapMoveToWard. The meteorite (4) and TrapRawItem (3) do
            // get one, though both are still built as TrapKnife.
            Trap<TrapKnife>(PoolItemType.TrapKnife1Item, burst, 1f, spots, new Vector2(0.4f, 1f), 0f);
            Trap<TrapKnife>(PoolItemType.Trap_meteorite_itemItem, burst, 1.5f, top, new Vector2(0.8f, 0.8f), 4f);
            Trap<TrapKnife>(PoolItemType.TrapRawItem, burst, 1.5f, sides, new Vector2(0.9f, 0.9f), 3f);
            B.Set(Trap<TrapLaser>(PoolItemType.TrapFireItem, burst, 1.2f, spots, new Vector2(1.2f, 1.2f), 0f), "timeLive", 1f);
            var laser = Trap<TrapLaser>(PoolItemType.TrapLaserItem, burst, 1.2f, new[] { new Vector2(0, -2f), new Vector2(0, 0), new Vector2(0, 2f) }, new Vector2(5.6f, 0.3f), 0f);
            B.Set(laser, "timeLive", 0.8f);
            // Find("Body") depends on Trap naming the body child "Body". The beam is drawn on that
            // same object, so it is hidden while the body is inactive.
            var beam = laser.transform.Find("Body");
            var line = beam.gameObject.AddComponent<LineRenderer>();
            // The line runs from x -2.8 to 2.8, so its length of 5.6 matches the width of the
            // laser's collider.
            line.positionCount = 2;
            line.SetPosition(0, new Vector3(-2.8f, 0));
            line.SetPosition(1, new Vector3(2.8f, 0));
            var offset = beam.gameObject.AddComponent<LaserMaterialOffset>();
            B.Set(offset, "laser", line);
            B.Set(offset, "offsetSpeed", 2f);
            B.Set(offset, "use", true);
            Engine.BuildingAsset = false;
        }

        /// <summary>The lemon; PlayerMove sits four levels under the root it moves.</summary>
        static PlayerMove Player()
        {
            var player = B.Add<PlayerBase>("Player");
            player.transform.position = new Vector3(0, -1f, 0);
            var body = B.Add<SpriteRenderer>("Body", player.transform);
            body.sprite = Sprite.Blank("lemon");
            // Makes a hidden sprite child whose sprite key is "lemon_" plus the lowercased name,
            // e.g. "DieEffect1" gives "lemon_dieeffect1".
            GameObject Effect(string name)
            {
                var effect = B.Add<SpriteRenderer>(name, player.transform);
                effect.sprite = Sprite.Blank("lemon_" + name.ToLowerInvariant());
                effect.gameObject.SetActive(false);
                return effect.gameObject;
            }
            B.Set(player, "bodyPlayer", new[] { body.gameObject });
            B.Set(player, "hitEffect", Effect("HitEffect"));
            B.Set(player, "dieEffect", Effect("DieEffect"));
            B.Set(player, "dieEffect1", Effect("DieEffect1"));
            var tutorial = B.Add<SpriteRenderer>("Tutorial", player.transform);
            tutorial.sprite = Sprite.Blank("tutorial_hand");

            var center = B.Object("Center", B.Object("Rig", player.transform).transform).transform;
            // A trigger circle of radius 0.4 on a kinematic Rigidbody2D. The trap bodies carry
            // only BoxCollider2D triggers, and Unity reports a trigger contact only when one
            // collider of the pair has a Rigidbody2D, which here is the lemon's.
            var hitbox = B.Add<CircleCollider2D>("Hitbox", center);
            hitbox.radius = 0.4f;
            hitbox.isTrigger = true;
            hitbox.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            var playerHitbox = hitbox.gameObject.AddComponent<PlayerHitbox>();
            B.Set(playerHitbox, "player", player);
            B.Set(playerHitbox, "soundHitKnife", AudioSetup.Asset("trap_hit", "SFX"));
            B.Set(player, "collider", hitbox);

            // PlayerMove sits on Touch under the hitbox. It gets a top speed of 12, move ranges of
            // 2.3 in x and 3.5 in y, and the tutorial hand object.
            var move = B.Add<PlayerMove>("Touch", hitbox.transform);
            B.Set(move, "moveSpeedMax", 12f);
            B.Set(move, "RangeMoveX", 2.3f);
            B.Set(move, "RangeMoveY", 3.5f);
            B.Set(move, "followTutorial", tutorial.gameObject);
            return move;
        }

        /// <summary>A trap prefab: spawn spots, a warning sprite that shrinks away, then its body (a trigger; it flies at the lemon when speed &gt; 0).</summary>
        static T Trap<T>(PoolItemType type, SpriteRenderer burst, float warningTime, Vector2[] spots, Vector2 size, float speed) where T : TrapBase
        {
            // The root is named after the pool type, and the lowercased name keys every sprite and
            // sound. For example, TrapFireItem gives the sprites "trapfireitem" and
            // "trapfireitem_warning" and the sounds "trapfireitem_warning" and
            // "trapfireitem_active".
            var trap = B.Add<T>(type.ToString());
            var name = type.ToString().ToLowerInvariant();
            var warning = B.Add<SpriteRenderer>("Warning", trap.transform);
            warning.sprite = Sprite.Blank(name + "_warning");
            warning.gameObject.SetActive(false);
            var body = B.Add<SpriteRenderer>("Body", trap.transform);
            body.sprite = Sprite.Blank(name);
            body.gameObject.AddComponent<BoxCollider2D>().size = size;
            body.GetComponent<BoxCollider2D>().isTrigger = true;
            body.gameObject.SetActive(false);
            // Only a positive speed adds a TrapMoveToWard to the body, given that speed and a
            // reference back to the trap root.
            if (speed > 0f)
            {
                var move = body.gameObject.AddComponent<TrapMoveToWard>();
                B.Set(move, "speed", speed);
                B.Set(move, "trapBase", trap);
            }
            var positions = new GameObject[spots.Length];
            for (int i = 0; i < spots.Length; i++)
            {
                positions[i] = B.Object("Spot" + i, trap.transform);
                positions[i].transform.localPosition = spots[i];
            }
            B.Set(trap, "warningTime", warningTime);
            B.Set(trap, "warningObject", warning.gameObject);
            B.Set(trap, "trapBodyObject", body.gameObject);
            // Every trap is given the same burst object as destroyEF.
            B.Set(trap, "destroyEF", burst.gameObject);
            B.Set(trap, "trapPositon", positions);
            B.Set(trap, "soundWarning", AudioSetup.Asset(name + "_warning", "SFX"));
            B.Set(trap, "soundActive", AudioSetup.Asset(name + "_active", "SFX"));
            Resources.Register("Pool/" + type, trap.gameObject);
            return trap;
        }
    }
}
