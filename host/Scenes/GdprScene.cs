/*
 * Builds the GDPR consent scene. A WindowManager asset is created and registered under its
 * Resources name once, then a canvas is built holding PopupGDPRManager and its window. The
 * window's content has the text and three buttons and starts inactive. A separate OpenGdpr button
 * outside the window calls the manager's static open.
 */
using GdprSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>The GDPR consent popup (a window, closed until OpenGdpr opens it): TermsOfService and PrivacyPolicy open their pages, Accept gives consent.</summary>
    public static class GdprScene
    {
        public const string Name = "Gdpr";

        public static void Build()
        {
            // After registration Resources.Load finds the manager, so later builds skip this
            // block.
            if (Resources.Load<WindowManager>("WindowManager") == null)
            {
                // The flag is raised only while the manager object is created.
                Engine.BuildingAsset = true;
                var windowManager = new GameObject("WindowManager").AddComponent<WindowManager>();
                Engine.BuildingAsset = false;
                Resources.Register("WindowManager", windowManager);
            }

            var canvas = B.Canvas();
            var popup = B.Add<PopupGDPRManager>("GDPR", canvas);
            var rect = B.Rect("PopupGDPR", popup.transform, 900, 1200);
            rect.gameObject.AddComponent<CanvasGroup>();
            var window = rect.gameObject.AddComponent<Window>();
            // The window object is deactivated when closed.
            B.Set(window, "disableWhenClosed", true);
            var content = B.Rect("Content", rect, 900, 1200);
            content.gameObject.AddComponent<Image>().sprite = Sprite.Blank("popup_gdpr");
            // Open and close both act on the content rect.
            window.targetOpenWindow = content;
            window.targetCloseWindow = content;
            B.Rect("Text", content, 800, 400, 0, 300).gameObject.AddComponent<TextMeshProUGUI>().text = "We use your data to show ads. Please accept our terms of service and privacy policy.";
            B.Set(popup, "window", window);
            B.Set(popup, "buttonTermOfService", Button("TermsOfService", content, -200));
            B.Set(popup, "buttonPrivacyPolicy", Button("PrivacyPolicy", content, 200));
            B.Set(popup, "buttonAccept", Button("Accept", content, 0, -400));
            B.Set(popup, "termOfServiceUrl", "https://velvalin.com/terms-of-service");
            B.Set(popup, "privacyPolicyUrl", "https://velvalin.com/privacy-policy");
            // Starts hidden, so the popup appears only when it is opened.
            rect.gameObject.SetActive(false);

            // The listener is a lambda that calls the static method when clicked.
            Button("OpenGdpr", canvas, 0, -800).onClick.AddListener(() => PopupGDPRManager.OpenStatic());
        }

        /// <summary>
        /// y defaults to -200, which is the row for the two link buttons; Accept passes -400.
        /// </summary>
        static Button Button(string name, Transform parent, float x, float y = -200)
        {
            var button = B.Rect(name, parent, 350, 120, x, y);
            button.gameObject.AddComponent<Image>();
            B.Rect("Label", button, 350, 120).gameObject.AddComponent<TextMeshProUGUI>().text = name;
            return button.gameObject.AddComponent<Button>();
        }
    }
}
