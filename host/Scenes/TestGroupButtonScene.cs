/*
 * Builds two GroupButton rows of three ElementButtons each on one canvas, plus two buttons wired
 * to the multi group's SelectAll and UnSelectAll. Group() makes each row and sets its mode. It
 * also logs the row's three events under the group's name and sends every element click to the
 * group's Select.
 */
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.GroupButtonSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>Two groups of element buttons: SingleGroup (single mode, Single1 selected on start, click again to unselect) and MultiGroup (multiple mode, SelectAll and UnSelectAll buttons); each event is logged.</summary>
    public static class TestGroupButtonScene
    {
        public const string Name = "TestGroupButton";

        public static void Build()
        {
            var canvas = B.Canvas();
            var single = Group(canvas, "SingleGroup", "Single", 300, GroupButton.SelectMode.Single, true);
            // GetChild(0) is Single1, since Group adds the element buttons as the group's first
            // children, in order.
            B.Set(single, "m_selectOnStart", single.transform.GetChild(0).GetComponent<ElementButton>());
            var multi = Group(canvas, "MultiGroup", "Multi", -100, GroupButton.SelectMode.Multiple, false);
            B.Add<Image>("SelectAll", canvas).gameObject.AddComponent<Button>().onClick.AddListener(multi.SelectAll);
            ((RectTransform)canvas.Find("SelectAll")).anchoredPosition = new Vector2(-200, -400);
            B.Add<Image>("UnSelectAll", canvas).gameObject.AddComponent<Button>().onClick.AddListener(multi.UnSelectAll);
            ((RectTransform)canvas.Find("UnSelectAll")).anchoredPosition = new Vector2(200, -400);
        }

        private static GroupButton Group(Transform canvas, string name, string prefix, float y, GroupButton.SelectMode mode, bool clickAgainToUnSelect)
        {
            var group = B.Rect(name, canvas, 900, 200, 0, y).gameObject.AddComponent<GroupButton>();
            B.Set(group, "m_selectMode", mode);
            group.m_clickAgainToUnSelect = clickAgainToUnSelect;
            group.m_onlyFirstLayer = true;
            // The event object must exist before the three listeners below are added to it.
            group.m_event = new GroupButtonEvent();
            group.m_event.m_OnSelected.AddListener(b => Debug.Log($"[{name}] selected {b.name}"));
            group.m_event.m_onSelectedAgain.AddListener(b => Debug.Log($"[{name}] selected again {b.name}"));
            group.m_event.m_OnUnSelected.AddListener(b => Debug.Log($"[{name}] unselected {b.name}"));
            for (int i = 0; i < 3; i++)
            {
                // Buttons are named prefix plus 1 to 3, e.g. Multi2, and placed at x -300, 0 and
                // 300.
                var button = B.Rect(prefix + (i + 1), group.transform, 250, 150, -300 + i * 300);
                button.gameObject.AddComponent<Image>();
                var element = button.gameObject.AddComponent<ElementButton>();
                // element is declared inside the loop, so each listener captures its own button.
                element.onClick.AddListener(() => group.Select(element));
            }
            return group;
        }
    }
}
