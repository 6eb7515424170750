/*
 * UI tests for tabs and group buttons. Each test builds TestTabsScene or TestGroupButtonScene,
 * drives it with Player text commands (click, wait, drag) and finds objects by name to check them.
 * Events attaches logging listeners to a group's four events so that tests can compare the exact
 * order of callbacks. Selected joins the names of the selected buttons into one comma-separated
 * string, which is empty when none is selected.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.GroupButtonSystem;
using VelvaLin.TabSystem;
using Xunit;

namespace Game.Tests
{
    public class TabGroupButtonTests
    {
        static T Get<T>(string name) => Player.Find(name).GetComponent<T>();
        /// <summary>
        /// A name counts as shown only when Player.Find returns an object for it.
        /// </summary>
        static bool Shown(string name) => Player.Find(name) != null;

        [Fact]
        public void Clicking_a_tab_button_opens_its_tab_and_moves_the_dot_and_the_view()
        {
            Play.Scene(TestTabsScene.Build);
            var player = new Player();
            player.Run("click TabButton2");
            // The wait gives the tab switch time to finish before positions and colours are read.
            player.Run("wait 0.5");
            Assert.True(Shown("Content2"));
            Assert.False(Shown("Content1") || Shown("Content3") || Shown("Content4"));
            Assert.Equal(new Color(122f / 255f, 188f / 255f, 176f / 255f), Get<Image>("TabButton2").color);
            Assert.Equal(new Color(5f / 255f, 50f / 255f, 60f / 255f), Get<Image>("TabButton1").color);
            Assert.Equal(Player.Find("TabButton2").transform.position, Player.Find("SelectedDot").transform.position);
            Assert.Equal(4, Player.Find("Dots").transform.childCount);
            // The second tab sits at x -1000, so each tab moves the content by 1000.
            Assert.Equal(-1000f, ((RectTransform)Player.Find("Content").transform).anchoredPosition.x, 1);

            player.Run("click TabButton4");
            player.Run("wait 0.5");
            Assert.Equal("tab_selected", Get<Image>("TabButton4").sprite.name);
            Assert.Equal("tab_normal", Get<Image>("TabButton3").sprite.name);
            Assert.Equal(new Color(5f / 255f, 50f / 255f, 60f / 255f), Get<Image>("TabButton2").color);
            Assert.True(Shown("Content4") && !Shown("Content2"));
            // The fourth tab is the last one, so the scroll position is fully right at 1.
            Assert.Equal(1f, Get<ScrollRect>("ScrollView").horizontalNormalizedPosition, 3);
        }

        [Fact]
        public void A_swipe_snaps_to_the_next_open_tab_and_not_to_a_locked_one()
        {
            Play.Scene(TestTabsScene.Build);
            var player = new Player();
            var tabView = Get<TabView>("TabView");
            var content = (RectTransform)Player.Find("Content").transform;
            var seen = new List<float>();
            // The swipes are two 700-pixel drags to the left, one to the right, and a short
            // 150-pixel drag over 0.1 seconds.
            foreach (var swipe in new[] { "drag 900 1000 200 1000", "drag 900 1000 200 1000", "drag 200 1000 900 1000", "drag 600 1000 450 1000 0.1" })
            {
                player.Run(swipe);
                player.Run("wait 1");
                seen.Add(tabView.CurrentTabIndex);
                seen.Add(content.anchoredPosition.x);
            }
            // Each pair is tab index, then content x. The second left swipe stays on tab 1 because
            // the tab after it is locked, and the short fast swipe still moves one tab forward.
            Assert.Equal(new List<float> { 1, -1000, 1, -1000, 0, 0, 1, -1000 }, seen);
            Assert.True(Shown("Content2"));
        }

        static List<string> Events(string group)
        {
            var log = new List<string>();
            // Listeners are added after the scene has started, so the selection made at start is
            // never logged.
            var e = Get<GroupButton>(group).m_event;
            e.m_OnSelect.AddListener(b => log.Add("select " + b.name));
            e.m_OnSelected.AddListener(b => log.Add("selected " + b.name));
            e.m_onSelectedAgain.AddListener(b => log.Add("again " + b.name));
            e.m_OnUnSelected.AddListener(b => log.Add("unselected " + b.name));
            return log;
        }

        static string Selected(string group) => string.Join(",", Get<GroupButton>(group).GetButtonsSelected().Select(b => b.name));

        [Fact]
        public void Single_mode_unselects_the_previous_and_a_second_click_unselects()
        {
            Play.Scene(TestGroupButtonScene.Build);
            // One frame lets the group select Single1 at start before logging begins.
            Play.Frames();
            var log = Events("SingleGroup");
            var player = new Player();
            Assert.Equal("Single1", Selected("SingleGroup"));
            player.Run("click Single2");
            Assert.Equal("Single2", Selected("SingleGroup"));
            player.Run("click Single2");
            Assert.Equal("", Selected("SingleGroup"));
            // Only Single2's events appear: Single1 leaving the selection adds nothing to the log,
            // and a second click on Single2 fires only its unselect.
            Assert.Equal(new[] { "select Single2", "selected Single2", "unselected Single2" }, log);
        }

        [Fact]
        public void Multiple_mode_keeps_each_selection_fires_select_again_and_selects_or_unselects_all()
        {
            Play.Scene(TestGroupButtonScene.Build);
            Play.Frames();
            var log = Events("MultiGroup");
            var player = new Player();
            foreach (var button in new[] { "Multi1", "Multi3", "Multi3" }) player.Run("click " + button);
            Assert.Equal("Multi1,Multi3", Selected("MultiGroup"));
            // In multiple mode, a second click on Multi3 fires "again" and keeps it selected.
            Assert.Equal(new[] { "select Multi1", "selected Multi1", "select Multi3", "selected Multi3", "again Multi3" }, log);
            log.Clear();
            player.Run("click SelectAll");
            Assert.Equal("Multi1,Multi2,Multi3", Selected("MultiGroup"));
            // SelectAll goes through the buttons in order: "again" for buttons already selected,
            // select and selected for the rest.
            Assert.Equal(new[] { "again Multi1", "select Multi2", "selected Multi2", "again Multi3" }, log);
            log.Clear();
            player.Run("click UnSelectAll");
            Assert.Equal("", Selected("MultiGroup"));
            Assert.Equal(new[] { "unselected Multi1", "unselected Multi2", "unselected Multi3" }, log);
        }

        [Fact]
        public void A_tab_added_before_or_after_the_dots_are_built_gets_a_dot_at_its_button()
        {
            Play.Scene(TestTabsScene.Build);
            var tabView = Get<TabView>("TabView");
            // Builds a tab whose button sits under the TabView at the given x, with an unparented
            // 1000 by 1200 page.
            TabData NewTab(string name, float x)
            {
                var button = Build.Rect(name, tabView.transform, 100, 100, x, -600).gameObject.AddComponent<TabButtonDoNothing>();
                var page = Build.Rect("Page" + name, null, 1000, 1200);
                return new TabData { TabButton = button, TabContent = page.gameObject.AddComponent<TabContentDoNothing>(), Container = page.gameObject };
            }
            tabView.AddTab(NewTab("Early", -400), 0);
            Play.Frames();
            tabView.AddTab(NewTab("Late", 400), 5);
            var dots = Player.Find("Dots").transform;
            // The four built-in tabs plus two added ones give six dots: Early goes in before the
            // first frame and Late after it.
            Assert.Equal(6, dots.childCount);
            Assert.Equal(Player.Find("Early").transform.position, dots.GetChild(0).position);
            Assert.Equal(Player.Find("Late").transform.position, dots.GetChild(5).position);
        }

        [Fact]
        public void A_button_preset_selected_stays_selected_on_start_when_a_second_press_unselects()
        {
            Play.Scene(TestGroupButtonScene.Build);
            // The state is preset before the first frame, so the group finds Single2 already
            // selected when it starts.
            Get<ElementButton>("Single2").m_state = ElementButton.ELState.Selected;
            Play.Frames();
            Assert.Equal("Single2", Selected("SingleGroup"));
        }
    }
}
