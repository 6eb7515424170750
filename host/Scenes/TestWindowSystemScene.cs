/*
 * Builds the window demo on one canvas that also carries a WindowManagerMethodShortcut. MakeWindow
 * gives every window the same shape: a CanvasGroup, a Window with 0.3 open and close durations,
 * and a Content panel with a title. Popup adds a close button and event logging to the two scene
 * windows and hides them. WindowC is built as an asset with its own Canvas and an Animator anim,
 * then registered. The open buttons call either a popup's OpenWindow or the shortcut with the name
 * "WindowC".
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;
using VelvaLin.WindowSystem.Demo;
using B = Host.Build;

namespace Host
{
    /// <summary>The window demo: PopupA (fade) and PopupB (fade and scale) in the scene, opened by OpenA/OpenB and closed by their own CloseA/CloseB;
    /// WindowC (animator) is a prefab at Resources "Window/WindowC" that OpenC/CloseC open and close through WindowManager by name. A and B log their events.</summary>
    public static class TestWindowSystemScene
    {
        public const string Name = "TestWindowSystem";

        public static void Build()
        {
            var canvas = B.Canvas();
            var shortcut = canvas.gameObject.AddComponent<WindowManagerMethodShortcut>();

            var popupA = Popup("PopupA", canvas);
            var fade = popupA.gameObject.AddComponent<WindowAnimDOTweenFade>();
            // The fade drives the CanvasGroup that MakeWindow put on the window root.
            fade.canvasGroup = popupA.GetComponent<CanvasGroup>();
            B.Set(popupA, "windowAnim", fade);

            var popupB = Popup("PopupB", canvas);
            var mirror = popupB.gameObject.AddComponent<WindowAnimDOTweenFadeAndScaleMirror>();
            mirror.canvasGroup = popupB.GetComponent<CanvasGroup>();
            // The cast holds because MakeWindow builds Content with B.Rect.
            mirror.content = (RectTransform)popupB.transform.Find("Content");
            B.Set(popupB, "windowAnim", mirror);

            Engine.BuildingAsset = true;
            // WindowC has no parent and gets a Canvas of its own, unlike the popups, which sit
            // under the scene canvas.
            var windowC = MakeWindow("WindowC", null);
            windowC.gameObject.AddComponent<Canvas>();
            var animator = windowC.gameObject.AddComponent<Animator>();
            var animatorAnim = windowC.gameObject.AddComponent<WindowAnimAnimator>();
            animatorAnim.animator = animator;
            animatorAnim.stateNameOpen = "Open";
            animatorAnim.mirrorOpenToClose = true;
            B.Set(windowC, "windowAnim", animatorAnim);
            Engine.BuildingAsset = false;
            // WindowC is registered at Window/WindowC after the flag is cleared; OpenC and CloseC
            // pass the shortcut only the name "WindowC".
            Resources.Register("Window/WindowC", windowC);

            // The four buttons sit 250 apart from x -375 to 375, on the default y of -800.
            Button("OpenA", canvas, -375, popupA.OpenWindow);
            Button("OpenB", canvas, -125, popupB.OpenWindow);
            Button("OpenC", canvas, 125, () => shortcut.OpenWindow("WindowC"));
            Button("CloseC", canvas, 375, () => shortcut.CloseWindow("WindowC"));

            var test = B.Add<TestWindowSystem>("TestWindowSystem");
            B.Set(test, "popupA", popupA);
            B.Set(test, "popupB", popupB);
            B.Set(test, "rectTransform", canvas);
        }

        /// <summary>A window that fades its CanvasGroup and is disabled once closed, with a title in its Content.</summary>
        private static Window MakeWindow(string name, Transform parent)
        {
            var root = B.Rect(name, parent, 800, 600);
            root.gameObject.AddComponent<CanvasGroup>();
            var window = root.gameObject.AddComponent<Window>();
            B.Set(window, "openDuration", 0.3f);
            B.Set(window, "closeDuration", 0.3f);
            B.Set(window, "disableWhenClosed", true);
            var content = B.Rect("Content", root, 800, 600);
            content.gameObject.AddComponent<Image>();
            // Content is both the open and the close target, so both animations act on the same
            // panel.
            window.targetOpenWindow = content;
            window.targetCloseWindow = content;
            var title = B.Rect("Title", content, 600, 100, 0, 200).gameObject.AddComponent<TextMeshProUGUI>();
            title.text = name;
            return window;
        }

        /// <summary>A scene window, closed (inactive) until opened, with its close button; each of its events is logged.</summary>
        private static Window Popup(string name, Transform canvas)
        {
            var window = MakeWindow(name, canvas);
            // The close button's name takes the window name's last letter, e.g. "PopupB" gives
            // "CloseB". It sits inside Content at (0, -200).
            Button("Close" + name.Substring(name.Length - 1), window.transform.Find("Content"), 0, window.CloseWindow, -200);
            window.WindowEvents.OnOpen.AddListener(e => Debug.Log($"[{name}] open"));
            window.WindowEvents.OnOpened.AddListener(e => Debug.Log($"[{name}] opened"));
            window.WindowEvents.OnClose.AddListener(e => Debug.Log($"[{name}] close"));
            window.WindowEvents.OnClosed.AddListener(e => Debug.Log($"[{name}] closed"));
            window.gameObject.SetActive(false);
            return window;
        }

        /// <summary>
        /// y defaults to -800, the row of the open buttons; the close buttons pass -200.
        /// </summary>
        private static void Button(string name, Transform parent, float x, UnityEngine.Events.UnityAction onClick, float y = -800)
        {
            var button = B.Rect(name, parent, 200, 100, x, y);
            button.gameObject.AddComponent<Image>();
            button.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
            var label = B.Rect("Label", button, 200, 100).gameObject.AddComponent<TextMeshProUGUI>();
            label.text = name;
        }
    }
}
