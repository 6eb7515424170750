/*
 * Keeps an ordered list of tabs, each with a button, a content and a container, and opens one at a
 * time. Awake binds every button, content and motor to this view and opens the start tab; a button
 * click reaches OpenTab through its index. OpenTab sets each button and content to Selected or
 * Normal, then hands every motor the tab open before. AddTab and RemoveTab keep the containers'
 * sibling order equal to the list order and shift CurrentTabIndex so the open tab stays open where
 * it can.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.TabSystem
{
    [Serializable]
    public class TabData
    {
        public TabButton TabButton;
        public TabContent TabContent;
        public GameObject Container;
        public bool LockNavigation;
    }

    /// <summary>Owns its tabs (one Container each, children of ContainerTabs in order), opens one and drives the matchers and motors.</summary>
    public class TabView : MonoBehaviour
    {
        [SerializeField] private GameObject containerTabs;
        [SerializeField] private List<TabData> tabs = new List<TabData>();
        [SerializeField] private List<TabMotor> motors = new List<TabMotor>();
        [SerializeField] private GameObject[] ignoreToucherOnSnap = new GameObject[0];
        [SerializeField] private int startTabIndex;

        public int CurrentTabIndex { get; private set; }
        public GameObject ContainerTabs => containerTabs;
        public GameObject[] IgnoreToucherOnSnap => ignoreToucherOnSnap;

        private void Awake()
        {
            tabs.ForEach(Bind);
            motors.ForEach(motor => motor.tabView = this);
            // OpenTab reads the current tab as the previous one before changing it, so the index
            // must already be valid here; on the first open, the start tab is its own previous
            // tab.
            CurrentTabIndex = startTabIndex;
            OpenTab(startTabIndex);
        }

        private void Bind(TabData tabData)
        {
            tabData.TabButton.tabView = this;
            tabData.TabContent.tabView = this;
        }

        public TabData GetTab(int index) => tabs[index];

        public TabData GetTabCurrent() => tabs[CurrentTabIndex];

        public int GetIndexByTabData(TabData tabData) => tabs.IndexOf(tabData);

        public int GetIndexByTabButton(TabButton tabButton) => tabs.FindIndex(tab => tab.TabButton == tabButton);

        public void OpenTab(int index)
        {
            TabData tabBefore = GetTabCurrent();
            CurrentTabIndex = index;
            for (int i = 0; i < tabs.Count; i++)
            {
                ETabState state = i == index ? ETabState.Selected : ETabState.Normal;
                Transition(tabs[i].TabButton, state);
                Transition(tabs[i].TabContent, state);
            }
            foreach (TabMotor motor in motors)
            {
                motor.tabPrevious = tabBefore;
                // Motors always get Selected; what changed is told by tabPrevious and
                // CurrentTabIndex.
                Transition(motor, ETabState.Selected);
            }
        }

        private static void Transition(TabMatcher matcher, ETabState state)
        {
            matcher.tabState = state;
            matcher.OnTabViewTransition();
        }

        public void AddTab(TabData tabData, int index)
        {
            tabs.Insert(index, tabData);
            Bind(tabData);
            tabData.Container.transform.SetParent(containerTabs.transform, false);
            tabData.Container.transform.SetSiblingIndex(index);
            // An insert at or before the open tab pushes it one down: with tab 2 open, an insert
            // at 1 makes the open index 3. Into an empty list, the new tab takes index 0 and is
            // opened.
            if (index <= CurrentTabIndex && tabs.Count > 1) CurrentTabIndex++;
            motors.ForEach(motor => motor.OnTabViewAddTab(tabData, index));
            OpenTab(CurrentTabIndex);
        }

        public void RemoveTab(int index)
        {
            TabData tabData = tabs[index];
            tabs.RemoveAt(index);
            DestroyImmediate(tabData.Container);
            // Removing a tab before the open one shifts the open index up. If the open tab was the
            // last one and is removed, the new last tab opens: with 3 tabs and tab 2 open,
            // removing 2 opens 1. If the open tab elsewhere is removed, the tab that followed it
            // opens.
            if (index < CurrentTabIndex || CurrentTabIndex == tabs.Count) CurrentTabIndex--;
            motors.ForEach(motor => motor.OnTabViewRemoveTab(tabData, index));
            OpenTab(CurrentTabIndex);
        }
    }
}
