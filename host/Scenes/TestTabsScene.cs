/*
 * Builds a TabView with four tabs over one horizontal ScrollRect. Each tab has a page in the
 * scroll content, a text carrying TabContentChangeActive, and a button. Two motors go on the
 * TabView: TabMotorScrollViewSimple on the scroll rect and TabMotorDotSimple on a row of dots made
 * from a prefab. TabInteractiveScrollViewSimple links the same scroll rect to the TabView. The
 * TabView's fields are set last, once everything exists.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.TabSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>A tab view of four pages in a horizontal scroll view: tab buttons (colour and sprite matchers), a dot and a scroll motor, swipe-to-snap; page 3 is locked for swiping.</summary>
    public static class TestTabsScene
    {
        public const string Name = "TestTabs";

        public static void Build()
        {
            var canvas = B.Canvas();
            var root = B.Rect("TabView", canvas, 1080, 1920);
            var tabView = root.gameObject.AddComponent<TabView>();

            var scrollView = B.Rect("ScrollView", root, 1000, 1200, 0, 100);
            scrollView.gameObject.AddComponent<Image>();
            var scrollRect = scrollView.gameObject.AddComponent<ScrollRect>();
            // The width of 4000 holds the four 1000-wide pages. Anchors and pivot at the left
            // middle with position 0 put the content's left edge at the scroll view's left edge,
            // so page 1 is in view.
            var content = B.Rect("Content", scrollView, 4000, 1200);
            content.anchorMin = content.anchorMax = content.pivot = new Vector2(0f, 0.5f);
            content.anchoredPosition = Vector2.zero;
            scrollRect.content = content;
            // Only horizontal scrolling is left on, matching the row of pages.
            scrollRect.vertical = false;
            B.Set(scrollView.gameObject.AddComponent<TabInteractiveScrollViewSimple>(), "scrollRect", scrollRect);
            B.Set(scrollView.GetComponent<TabInteractiveScrollViewSimple>(), "tabView", tabView);
            var scrollMotor = B.Set(scrollView.gameObject.AddComponent<TabMotorScrollViewSimple>(), "scrollRect", scrollRect);

            var tabs = new List<TabData>();
            for (int i = 0; i < 4; i++)
            {
                // The x offsets -1500, -500, 500 and 1500 from the content's centre lay the pages
                // edge to edge across its width of 4000.
                var page = B.Rect("Page" + (i + 1), content, 1000, 1200, -1500 + i * 1000);
                page.gameObject.AddComponent<Image>().sprite = Sprite.Blank("page");
                var pageContent = B.Rect("Content" + (i + 1), page, 800, 200);
                // Index 2 is the third tab, the one given LockNavigation below.
                pageContent.gameObject.AddComponent<TextMeshProUGUI>().text = i == 2 ? "Tab 3 (locked for swiping)" : "Tab " + (i + 1);
                var tabContent = pageContent.gameObject.AddComponent<TabContentChangeActive>();

                // The tab buttons sit at x -375, -125, 125 and 375, y -800. Being 250 apart and
                // 250 wide, they touch.
                var button = B.Rect("TabButton" + (i + 1), root, 250, 150, -375 + i * 250, -800);
                var image = button.gameObject.AddComponent<Image>();
                TabButton tabButton;
                // The first two buttons change colour and the last two swap sprites; both kinds
                // draw on the button's own Image.
                if (i < 2)
                {
                    tabButton = button.gameObject.AddComponent<TabButtonChangeColor>();
                    B.Set(tabButton, "normalColor", new Color(5f / 255f, 50f / 255f, 60f / 255f));
                    B.Set(tabButton, "selectedColor", new Color(122f / 255f, 188f / 255f, 176f / 255f));
                }
                else
                {
                    tabButton = button.gameObject.AddComponent<TabButtonChangeSprite>();
                    B.Set(tabButton, "normalSprite", Sprite.Blank("tab_normal"));
                    B.Set(tabButton, "selectedSprite", Sprite.Blank("tab_selected"));
                }
                B.Set(tabButton, "imageBackground", image);
                tabs.Add(new TabData { TabButton = tabButton, TabContent = tabContent, Container = page.gameObject, LockNavigation = i == 2 });
            }

            Engine.BuildingAsset = true;
            // The dot prefab is built with no parent while BuildingAsset is set, then given to the
            // dot motor as normalDotPrefab.
            var dotPrefab = B.Rect("Dot", null, 20, 20);
            dotPrefab.gameObject.AddComponent<Image>().sprite = Sprite.Blank("dot");
            Engine.BuildingAsset = false;
            var dots = B.Rect("Dots", root, 1080, 100, 0, -900);
            var selectedDot = B.Rect("SelectedDot", root, 30, 30);
            selectedDot.gameObject.AddComponent<Image>().sprite = Sprite.Blank("dot_selected");
            var dotMotor = dots.gameObject.AddComponent<TabMotorDotSimple>();
            B.Set(dotMotor, "selectedDot", selectedDot);
            B.Set(dotMotor, "normalDotContainer", dots);
            B.Set(dotMotor, "normalDotPrefab", dotPrefab.gameObject);

            // These TabView fields are set only after every tab, page and motor exists.
            B.Set(tabView, "containerTabs", content.gameObject);
            B.Set(tabView, "tabs", tabs);
            B.Set(tabView, "motors", new List<TabMotor> { scrollMotor, dotMotor });
        }
    }
}
