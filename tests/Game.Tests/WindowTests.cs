using System.Collections.Generic;
using Host;
using UnityEngine;
using VelvaLin.WindowSystem;
using Xunit;

namespace Game.Tests
{
    public class WindowTests
    {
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
    }
}
