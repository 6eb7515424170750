/*
 * Exercises the home scene's UI flows: the settings and choose-player popups open and close, the
 * Tomato and Lemon popups animate in, and each mini-game button loads its scene behind the loading
 * screen. It also builds standalone components in code: the level button, the multiple clock and
 * the overlay. Home() restarts play and rebuilds the scene so each flow starts from the same
 * state. The component tests set serialized private fields by name with Build.Set, so those
 * strings must match the components' field names.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.UI;
using Xunit;

namespace Game.Tests
{
    public class HomeTests
    {
        static Player Home()
        {
            // The restart comes before the scene is built, so no popup or state from an earlier
            // test remains.
            Play.Restart();
            Play.Scene(HomeScene.Build);
            return new Player();
        }

        static void Run(Player p, params string[] commands)
        {
            foreach (var c in commands)
                p.Run(c);
        }

        // job 1
        [Fact]
        public void Setting_opens_the_settings_popup_with_its_version_and_Close_closes_it()
        {
            var p = Home();
            Run(p, "click Setting", "wait 1");
            // The window is kept while the popup exists, so its closed state can still be read
            // after the popup object is gone.
            var window = PopupSetting.Get().Window;
            Assert.True(window.IsOpened);
            Assert.Equal("Version " + Application.version, Player.Find("PopupSetting/Content/Version").GetComponent<TextMeshProUGUI>().text);
            Run(p, "click Close", "wait 1");
            Assert.True(window.IsClosed);
            Assert.Null(Player.Find("PopupSetting"));
        }

        // job 2
        [Fact]
        public void Play_opens_the_choose_player_popup_and_Back_closes_it()
        {
            var p = Home();
            Run(p, "click Play", "wait 1");
            var window = PopupSelectPlayer.Get().Window;
            Assert.True(window.IsOpened);
            Run(p, "click Back", "wait 1");
            Assert.True(window.IsClosed);
            Assert.Null(Player.Find("PopupSelectPlayer"));
        }

        // job 3: Tomato slides choose-player away and fades the Tomato popup's items in one after another
        [Fact]
        public void Tomato_opens_the_tomato_popup_fading_its_items_in_turn()
        {
            var p = Home();
            Run(p, "click Play", "wait 1", "click Tomato", "wait 0.1");
            var items = Player.Find("PopupSelectTomatoMiniGame/Content/Items").transform;
            // At 0.1 s, the first item is partway through its fade, while item 16 has no
            // CanvasGroup yet: the fades start one item at a time.
            Assert.InRange(items.GetChild(0).GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
            Assert.Null(items.GetChild(16).GetComponent<CanvasGroup>());
            p.Run("wait 2");
            Assert.InRange(items.GetChild(16).GetComponent<CanvasGroup>().alpha, 0f, 0.99f);
            // Item 2 is not in the faded set checked below, so it never gets a CanvasGroup.
            Assert.Null(items.GetChild(2).GetComponent<CanvasGroup>());
            p.Run("wait 3");
            Assert.All(new[] { 0, 1, 3, 5, 6, 8, 10, 11, 13, 15, 16 }, i => Assert.Equal(1f, items.GetChild(i).GetComponent<CanvasGroup>().alpha));
            // The animation components are removed once their fades finish, leaving the alpha at
            // 1.
            Assert.Empty(items.GetComponentsInChildren<ComponentAnimateCanvasGroup>());
            // The choose-player content has slid out to x = -2160.
            Assert.Equal(-2160f, ((RectTransform)Player.Find("PopupSelectPlayer/Content").transform).anchoredPosition.x, 1);
        }

        // job 3: Lemon closes choose-player; the Lemon popup slides in once the close animation has ended
        [Fact]
        public void Lemon_opens_the_lemon_popup_after_choose_player_has_closed()
        {
            var p = Home();
            Run(p, "click Play", "wait 1", "click Lemon", "wait 0.1");
            Assert.NotNull(Player.Find("PopupSelectPlayer"));
            // At 0.1 s, the choose-player popup is still closing and the Lemon popup has not been
            // created.
            Assert.Null(Player.Find("PopupSelectLemonsMiniGame"));
            p.Run("wait 0.3");
            Assert.Null(Player.Find("PopupSelectPlayer"));
            var content = (RectTransform)Player.Find("PopupSelectLemonsMiniGame/Content").transform;
            // The Lemon content starts left of 0 and slides in to 0 within the next second.
            Assert.True(content.anchoredPosition.x < 0);
            p.Run("wait 1");
            Assert.Equal(0f, content.anchoredPosition.x, 1);
        }

        // job 4: each mini-game button loads its scene behind the loading screen, its bar advancing
        [Theory]
        [InlineData("Tomato", "Feeding", "TomatoFeeding")]
        [InlineData("Tomato", "Crazy", "TomatoCrazy")]
        [InlineData("Tomato", "Jigsaw", "TomatoJigsaw")]
        [InlineData("Lemon", "IQTest", "LemonIQTest")]
        [InlineData("Lemon", "Trap", "LemonTrap")]
        [InlineData("Lemon", "Invaders", "LemonInvaders")]
        public void Mini_game_button_loads_its_scene_behind_the_loading_screen(string character, string button, string scene)
        {
            Play.WithFreshData(() =>
            {
                var p = Home();
                Run(p, "click Play", "wait 1", "click " + character, "wait 1.5", "click " + button, "wait 0.5");
                // Half a second after the click, the bar is between 10 % and 90 % and the target
                // scene is not active yet.
                Assert.InRange(Player.Find("LoadingScreen/Loading/Bar").GetComponent<Image>().fillAmount, 0.1f, 0.9f);
                Assert.NotEqual(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                p.Run("wait 3");
                Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Null(Player.Find("Loading"));
            });
        }

        // job 7: a locked level button shows its lock, greys and shakes the lock instead of calling onClick
        [Fact]
        public void Locked_level_button_shakes_its_lock_and_unlocked_calls_onClick()
        {
            ButtonMiniGameLevel level = null;
            Image image = null;
            GameObject lockMark = null;
            Play.Scene(() =>
            {
                var canvas = Build.Canvas();
                var rect = Build.Rect("Level", canvas, 200, 200);
                image = rect.gameObject.AddComponent<Image>();
                var button = rect.gameObject.AddComponent<Button>();
                var text = Build.Rect("Text", rect, 200, 100).gameObject.AddComponent<TextMeshProUGUI>();
                lockMark = Build.Rect("Lock", rect, 50, 50).gameObject;
                var gray = rect.gameObject.AddComponent<GrayEffectUIReplaceMaterial>();
                Build.Set(gray, "m_listGraphic", new List<Graphic> { image });
                // A shader-less material named "Gray" lets the gray effect be recognised by the
                // name of image.material.
                Build.Set(gray, "m_grayMaterial", new Material((Shader)null) { name = "Gray" });
                level = rect.gameObject.AddComponent<ButtonMiniGameLevel>();
                Build.Set(level, "level", 3);
                Build.Set(level, "button", button);
                Build.Set(level, "textLevel", text);
                Build.Set(level, "grayEffect", gray);
                Build.Set(level, "lockMark", lockMark);
            });
            int clicks = 0;
            level.onClick = () => clicks++;
            level.SetLocked(true);
            var p = new Player();
            p.Run("click Level");
            // Ten frames into the shake, the lock is already off its rest position.
            Play.Frames(10);
            Assert.Equal(0, clicks);
            Assert.True(lockMark.activeSelf);
            Assert.Equal("Gray", image.material.name);
            Assert.NotEqual(Vector3.zero, lockMark.transform.localPosition);
            p.Run("wait 1");
            // After a second, the shake has ended and the lock is back at zero.
            Assert.Equal(Vector3.zero, lockMark.transform.localPosition);

            level.SetLocked(false);
            p.Run("click Level");
            Assert.Equal(1, clicks);
            Assert.False(lockMark.activeSelf);
            // The assertion requires only that the material name differs from "Gray".
            Assert.NotEqual("Gray", image.material?.name);
            // The text shows the level field set to 3.
            Assert.Equal("3", level.GetComponentInChildren<TextMeshProUGUI>().text);
        }

        // job 7: the arrow sweeps to the edge and back; the clock stops on the block under it
        [Fact]
        public void Multiple_clock_stops_on_the_block_under_its_arrow()
        {
            MultipleClockHorizontal clock = null;
            RectTransform arrow = null;
            var texts = new List<TextMeshProUGUI>();
            Play.Scene(() =>
            {
                var canvas = Build.Canvas();
                var blocks = new List<MultipleClockHorizontal.MultiBlockInfo>();
                var container = Build.Rect("Blocks", canvas, 400, 100);
                for (int i = 0; i < 4; i++)
                {
                    // The four blocks are 100 wide and centred at x = -150, -50, 50 and 150, so
                    // block 2 spans 0 to 100.
                    var block = Build.Rect("Block" + i, container, 100, 100, -150 + 100 * i);
                    texts.Add(Build.Rect("Text", block, 100, 100).gameObject.AddComponent<TextMeshProUGUI>());
                    blocks.Add(new MultipleClockHorizontal.MultiBlockInfo { block = block, textValue = texts[i] });
                }
                var area = Build.Rect("ArrowArea", canvas, 400, 50);
                arrow = Build.Rect("Arrow", area, 20, 50);
                clock = canvas.gameObject.AddComponent<MultipleClockHorizontal>();
                Build.Set(clock, "listBlock", blocks);
                Build.Set(clock, "blockContainer", container);
                Build.Set(clock, "multiDisplayFormat", "x{0}");
                Build.Set(clock, "arrowArea", area);
                Build.Set(clock, "arrow", arrow);
                Build.Set(clock, "arrowMoveSpeed", 300f);
            });
            Play.Frames();
            // Sorting checks only that the multipliers x0 to x3 are all shown, not which block
            // holds which.
            Assert.Equal(new[] { "x0", "x1", "x2", "x3" }, texts.Select(t => t.text).OrderBy(t => t));

            clock.RunClock();
            Play.Frames(72); // 40 frames right to the edge (200), 32 back
            clock.StopClock();
            Play.Frames(10);
            // At 300 per second over 60 frames, each frame moves 5, so the arrow ends at 200 - 32
            // × 5 = 40; the ten frames after StopClock do not move it.
            Assert.Equal(40f, arrow.anchoredPosition.x, 3);
            // x = 40 lies inside block 2's span of 0 to 100, so the stopped multiplier is the one
            // in texts[2].
            Assert.Equal("x" + clock.GetMulti(), texts[2].text);
        }

        [Fact]
        public void Overlay_stays_shown_until_every_show_is_hidden()
        {
            GameObject overlay = null;
            Play.Scene(() => overlay = Build.Add<PopupOverlayAll>("Overlay").gameObject);
            PopupOverlayAll.Show();
            PopupOverlayAll.Show();
            PopupOverlayAll.Hide();
            // Two shows need two hides: one hide leaves the overlay active.
            Assert.True(overlay.activeSelf);
            PopupOverlayAll.Hide();
            Assert.False(overlay.activeSelf);
            PopupOverlayAll.Show();
            Assert.True(overlay.activeSelf);
            Object.Destroy(overlay);
            // Object.Destroy takes effect at the end of a frame, so one frame is played to remove
            // the overlay before the next test.
            Play.Frames();
        }
    }
}
