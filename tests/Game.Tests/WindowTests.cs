/*
 * Tests of the window system, driven through Host's scene player and engine clock. Some tests open
 * and close windows by clicking buttons in TestWindowSystemScene and watch state flags, animation
 * progress, events and log lines. Others build windows in code with Host.Build, aliased B.
 * Window's private static sorting dictionaries and the global Time.timeScale outlive a single
 * test, so the tests that change them reset them in a finally block.
 */
using System.Collections.Generic;
using System.Reflection;
using Host;
using UnityEngine;
using VelvaLin.WindowSystem;
using Xunit;
using B = Host.Build;

namespace Game.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Hooks the global log and keeps only messages that start with "[Popup", in arrival order;
        /// the caller must remove the returned callback itself, or it keeps collecting into this
        /// list in later tests.
        /// </summary>
        static List<string> Logs(out Application.LogCallback callback)
        {
            var logs = new List<string>();
            callback = (message, stack, type) => { if (message.StartsWith("[Popup")) logs.Add(message); };
            Application.logMessageReceived += callback;
            return logs;
        }

        [Fact]
        public void WindowManager_opens_a_window_by_name_from_Resources_the_first_time_and_reuses_it_with_events_in_order()
        {
            // The first open loads WindowC from Resources and instantiates a copy into the active
            // scene; the handlers are attached after the click, so that first "open" is not
            // recorded and the expected list starts at "opened".
            Play.Scene(TestWindowSystemScene.Build);
            var player = new Player();
            Assert.False(WindowManager.IsHasWindowInstance("WindowC"));
            player.Run("click OpenC");
            var window = WindowManager.GetWindow("WindowC");
            Assert.NotSame(Resources.Load<Window>("Window/WindowC"), window);
            Assert.True(window.gameObject.scene.IsValid());
            var events = new List<string>();
            window.OnOpenEvent += e => events.Add("open" + (e.window == window ? "" : "?"));
            window.OnOpenedEvent += e => events.Add("opened");
            window.OnCloseEvent += e => events.Add("close");
            window.OnClosedEvent += e => events.Add("closed");
            var animator = window.GetComponent<Animator>();

            player.Run("wait 0.5");
            Assert.True(window.IsOpened);
            Assert.Equal(1f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
            // After the close the name no longer resolves, yet the reopen hands back the same
            // instance, and only one WindowC exists in the scene, so a closed window is kept for
            // reuse rather than built again.
            player.Run("click CloseC");
            player.Run("wait 0.5");
            Assert.True(window.IsClosed);
            Assert.Equal(0f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
            Assert.Null(Player.Find("WindowC(Clone)"));
            player.Run("click OpenC");
            player.Run("wait 0.5");

            Assert.Same(window, WindowManager.GetWindow("WindowC"));
            Assert.Single(Object.FindObjectsOfType<Window>(), w => w.name.StartsWith("WindowC"));
            Assert.NotNull(Player.Find("WindowC(Clone)/Content/Title"));
            Assert.Equal(new[] { "opened", "close", "closed", "open", "opened" }, events);
        }

        [Fact]
        public void A_close_while_opening_ends_the_open_without_opened_and_the_close_hook_runs_once_when_the_close_animation_ends()
        {
            // The open is cut short at 0.1 s, while the content scale is still between 0.8 and 1.
            // The close hook fires only when the close animation ends, and it stays at 1 after the
            // second close. The log shows the first cycle as open, close, closed with no opened.
            Play.Scene(TestWindowSystemScene.Build);
            var logs = Logs(out var callback);
            var player = new Player();
            player.Run("click OpenB");
            var window = Player.Find("PopupB").GetComponent<Window>();
            var content = Player.Find("PopupB/Content").transform;
            int hook = 0;
            window.easingTweenerCloseWindow.onCompleteAdditionAnimation = () => hook++;
            player.Run("wait 0.1");
            Assert.True(window.IsOpening);
            Assert.InRange(content.localScale.x, 0.81f, 0.99f);

            player.Run("click CloseB");
            player.Run("wait 0.2");
            Assert.Equal(0, hook);
            Assert.True(window.IsClosing);
            player.Run("wait 0.2");
            Assert.Equal(1, hook);
            Assert.True(window.IsClosed);
            Assert.Equal(0f, window.GetComponent<CanvasGroup>().alpha);
            Assert.Equal(0.8f, content.localScale.x, 3);
            Assert.Null(Player.Find("PopupB"));

            player.Run("click OpenB");
            player.Run("wait 0.5");
            Assert.Equal(1f, content.localScale.x, 3);
            player.Run("click CloseB");
            player.Run("wait 0.5");
            Application.logMessageReceived -= callback;
            Assert.Equal(1, hook);
            Assert.Equal(new[] { "[PopupB] open", "[PopupB] close", "[PopupB] closed", "[PopupB] open", "[PopupB] opened", "[PopupB] close", "[PopupB] closed" }, logs);
        }

        [Fact]
        public void The_fade_animation_ends_the_open_and_the_close()
        {
            // Fade timing: at 0.15 s the alpha is only partway up; by 0.35 s the window is open at
            // alpha 1. The close then takes it back to 0 and removes it from lookup by name.
            Play.Scene(TestWindowSystemScene.Build);
            var player = new Player();
            player.Run("click OpenA");
            var window = Player.Find("PopupA").GetComponent<Window>();
            var group = window.GetComponent<CanvasGroup>();
            player.Run("wait 0.15");
            Assert.InRange(group.alpha, 0.1f, 0.9f);
            Assert.True(window.IsOpening);
            player.Run("wait 0.2");
            Assert.True(window.IsOpened);
            Assert.Equal(1f, group.alpha);

            player.Run("click CloseA");
            player.Run("wait 0.35");
            Assert.True(window.IsClosed);
            Assert.Equal(0f, group.alpha);
            Assert.Null(Player.Find("PopupA"));
        }
        [Fact]
        public void A_cloned_option_that_ignores_time_scale_opens_and_closes_the_window_while_the_game_is_paused()
        {
            // With timeScale at 0 only the cloned options' IgnoreTimeScale lets the animations
            // advance. The finally block puts timeScale back to 1 because it is global and would
            // freeze later tests.
            Play.Scene(() => { });
            var window = B.Window(B.Rect("Paused", B.Canvas(), 100, 100), 0.3f);
            var open = window.CreateDefaultOpenOption();
            open.IgnoreTimeScale = true;
            var close = window.CreateDefaultCloseOption();
            close.IgnoreTimeScale = true;
            Time.timeScale = 0f;
            try
            {
                window.OpenWithOption(open.Clone());
                Engine.Run(0.5f);
                Assert.True(window.IsOpened);
                window.CloseWithOption(close.Clone());
                Engine.Run(0.5f);
                Assert.True(window.IsClosed);
            }
            finally { Time.timeScale = 1f; }
        }

        /// <summary>
        /// Reads a private static field of Window by reflection; these dictionaries are shared
        /// across tests, which is why the sorting test clears them afterwards.
        /// </summary>
        static T Sorting<T>(string name) => (T)typeof(Window).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>
        /// Makes a canvas at a given render mode, order and z. With no flags it stays a plain
        /// canvas, used as the one to sort against. With flags it also gets a zero-duration Window
        /// whose sorting config has an exclusive layer and a world z offset of 1.
        /// </summary>
        static Canvas SortedCanvas(string name, Transform parent, RenderMode mode, int order, float z = 0f, SortingOptionFlags flags = 0)
        {
            var canvas = B.Object(name, parent, typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
            canvas.renderMode = mode;
            canvas.sortingOrder = order;
            canvas.transform.position = new Vector3(0, 0, z);
            if (flags == 0) return canvas;
            var config = B.Set(B.Set(new WindowSortingConfig(), "windowExclusiveLayer", true), "worldSpaceZPositionOffset", 1f);
            // Every mode other than WorldSpace, ScreenSpaceCamera included, writes the flags into
            // the screen-space-overlay field.
            B.Set(config, mode == RenderMode.WorldSpace ? "worldSpaceSortingOptionFlags" : "screenSpaceOverlaySortingOptionFlags", flags);
            B.Set(B.Window((RectTransform)canvas.transform, 0f), "sortingConfig", config);
            return canvas;
        }

        [Fact]
        public void Opening_a_sorted_window_brings_it_up_to_the_top_canvas_in_each_render_mode()
        {
            Play.Scene(() => { });
            var overlay = Sorting<Dictionary<int, List<Canvas>>>("dictWindowUseSortingScreenSpaceOverlay");
            var camera = Sorting<Dictionary<string, Dictionary<int, List<Canvas>>>>("dictWindowUseSortingScreenSpaceCamera");
            var world = Sorting<Dictionary<string, Dictionary<int, List<Canvas>>>>("dictWindowUseSortingWorldSpace");
            try
            {
                // its old order's bucket empties and goes while the orders are walked
                var top = SortedCanvas("Top", null, RenderMode.ScreenSpaceOverlay, 10);
                // The overlay dictionary is keyed by sorting order alone; opening W at order 5
                // with SyncOrderInLayer takes it up to 10, the highest order present.
                var window = SortedCanvas("W", null, RenderMode.ScreenSpaceOverlay, 5, 0, SortingOptionFlags.SyncOrderInLayer);
                overlay[10] = new List<Canvas> { top };
                overlay[5] = new List<Canvas> { window };
                window.GetComponent<Window>().OpenImmediate();
                Assert.Equal(10, window.sortingOrder);

                // a camera canvas nested under a root that is not the canvas
                var ui = SortedCanvas("UI", new GameObject("Root").transform, RenderMode.ScreenSpaceCamera, 0);
                top = SortedCanvas("Top", ui.transform, RenderMode.ScreenSpaceCamera, 10);
                window = SortedCanvas("W", ui.transform, RenderMode.ScreenSpaceCamera, 5, 0, SortingOptionFlags.SyncOrderInLayer);
                // Camera-space buckets are keyed first by the name "UI", then by order, as are
                // world-space buckets by "World"; W again ends at order 10.
                camera["UI"] = new Dictionary<int, List<Canvas>> { [10] = new List<Canvas> { top }, [5] = new List<Canvas> { window } };
                window.GetComponent<Window>().OpenImmediate();
                Assert.Equal(10, window.sortingOrder);

                // a world-space window behind the top one moves in front of it
                top = SortedCanvas("Top", null, RenderMode.WorldSpace, 0, 0f);
                window = SortedCanvas("World", null, RenderMode.WorldSpace, 0, 5f, SortingOptionFlags.SetAsLastSibling);
                world["World"] = new Dictionary<int, List<Canvas>> { [0] = new List<Canvas> { top }, [5] = new List<Canvas> { window } };
                window.GetComponent<Window>().OpenImmediate();
                // With SetAsLastSibling in world space the window lands at the top canvas's z
                // minus the offset: 0 − 1 = −1.
                Assert.Equal(-1f, window.transform.position.z);
            }
            finally { overlay.Clear(); camera.Clear(); world.Clear(); }
        }

        [Fact]
        public void A_window_asked_for_the_next_scene_before_any_manager_exists_opens_when_that_scene_has_loaded()
        {
            // After a restart no WindowManager may exist yet, so one is registered as a Resources
            // asset while BuildingAsset is set. The request is made before the scene loads, and by
            // 0.5 s after the load WindowC is instanced and open.
            Play.Restart();
            if (Resources.Load<WindowManager>("WindowManager") == null)
            {
                Engine.BuildingAsset = true;
                Resources.Register("WindowManager", new GameObject("WindowManager").AddComponent<WindowManager>());
                Engine.BuildingAsset = false;
            }
            WindowManager.OpenWindowWhenSceneLoaded("WindowC");
            Play.Scene(TestWindowSystemScene.Build);
            Engine.Run(0.5f);
            Assert.True(WindowManager.IsHasWindowInstance("WindowC"));
            Assert.True(WindowManager.GetWindow("WindowC").IsOpened);
        }

        [Fact]
        public void An_avatar_opens_and_closes_itself_with_its_original_window()
        {
            Play.Scene(() => { });
            var canvas = B.Canvas();
            var original = B.Window(B.Rect("Original", canvas, 100, 100), 0.3f);
            var rect = B.Rect("Avatar", canvas, 100, 100);
            var fade = rect.gameObject.AddComponent<WindowAnimDOTweenFade>();
            fade.canvasGroup = rect.gameObject.AddComponent<CanvasGroup>();
            var avatar = B.Set(B.Set(rect.gameObject.AddComponent<WindowAvatar>(), "windowAnim", fade), "originalWindow", original);
            B.Set(B.Set(avatar, "openDuration", 0.3f), "closeDuration", 0.3f);
            // Both windows start inactive; opening the avatar opens and activates the original as
            // well, and its fade reaches alpha 1. Closing the avatar closes both and fades back to
            // 0.
            original.gameObject.SetActive(false);
            rect.gameObject.SetActive(false);

            avatar.OpenWindow();
            Engine.Run(0.5f);
            Assert.True(original.IsOpened);
            Assert.True(avatar.IsOpened && avatar.gameObject.activeSelf);
            Assert.Equal(1f, fade.canvasGroup.alpha);
            avatar.CloseWindow();
            Engine.Run(0.5f);
            Assert.True(original.IsClosed);
            Assert.True(avatar.IsClosed);
            Assert.Equal(0f, fade.canvasGroup.alpha);
        }
    }
}
