/*
 * Renders the active scene as indented text and locates objects on screen. Render writes a header
 * with the scene name and game time, then walks each root from Engine.Roots depth-first through
 * Write. Write prints one line per active object, indented by depth. Describe turns the object's
 * visible components into short labels that follow its name. ScreenPoint works on its own, mapping
 * an object to pixels through its canvas for UI or through the main camera otherwise.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The stand-in for the display: the active objects as an indented tree, with what a player would see of each.</summary>
    public static class ScreenView
    {
        public static string Render()
        {
            var sb = new StringBuilder();
            var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            // Gives a header like "== screen (scene Main, t=2.5s) ==", with the time trimmed by F.
            sb.AppendLine($"== screen (scene {scene}, t={F(Time.time)}s) ==");
            foreach (var r in Engine.Roots) Write(sb, r.transform, 0);
            return sb.ToString();
        }

        /// <summary>
        /// Keeps at most two decimals, drops trailing zeros and always uses a dot. So 0.5 gives
        /// "0.5", 1/3 gives "0.33" and 1 gives "1".
        /// </summary>
        static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);

        static void Write(StringBuilder sb, Transform t, int depth)
        {
            // Returning here also skips every child, so an active child under an inactive parent
            // never prints.
            if (!t.gameObject.activeSelf) return;
            var seen = Describe(t.gameObject);
            // Two spaces per level: depth 2 gets four spaces.
            sb.Append(' ', depth * 2).Append(t.name);
            // A labelled line reads like `Title: "Hello", alpha 0.5`.
            if (seen.Count > 0) sb.Append(": ").Append(string.Join(", ", seen));
            sb.AppendLine();
            foreach (Transform c in t) Write(sb, c, depth + 1);
        }

        static List<string> Describe(GameObject go)
        {
            var s = new List<string>();
            // Components are read in their order on the object, and each one matches only the
            // first case that fits its type. Types not listed, such as Transform, add nothing.
            foreach (var c in go.GetComponents<Component>())
                switch (c)
                {
                    case TMPro.TMP_Text tmp: s.Add($"\"{Escape(tmp.text)}\""); break;
                    case Text text: s.Add($"\"{Escape(text.text)}\""); break;
                    case RawImage raw: s.Add($"image {(raw.texture != null ? raw.texture.name : "none")}"); break;
                    case Image image:
                        s.Add($"image {(image.sprite != null ? image.sprite.name : "none")}");
                        // Fill and alpha are listed only below 1, so full, opaque images stay
                        // terse.
                        if (image.fillAmount < 1f) s.Add($"fill {F(image.fillAmount)}");
                        if (image.color.a < 1f) s.Add($"alpha {F(image.color.a)}");
                        break;
                    case SpriteRenderer sr: s.Add($"sprite {(sr.sprite != null ? sr.sprite.name : "none")}"); break;
                    case Spine.Unity.SkeletonAnimation sa: s.Add($"spine {sa.Skeleton.SkinName}/{sa.AnimationName}"); break;
                    // Reads the entry playing on track 0. With no entry there, the animation name
                    // is empty, as in "spine Default/".
                    case Spine.Unity.SkeletonGraphic sg: s.Add($"spine {sg.Skeleton.SkinName}/{sg.AnimationState.GetCurrent(0)?.AnimationName}"); break;
                    case Toggle toggle: s.Add(toggle.isOn ? "on" : "off"); break;
                    case Slider slider: s.Add($"slider {F(slider.value)}"); break;
                    case CanvasGroup group:
                        if (group.alpha < 1f) s.Add($"alpha {F(group.alpha)}");
                        if (!group.interactable) s.Add("not interactable");
                        break;
                }
            if (go.GetComponent<Selectable>() is Selectable sel && !sel.IsInteractable()) s.Add("not interactable");
            return s;
        }

        /// <summary>
        /// Null text becomes empty, and newlines become a literal \n so each object keeps to one
        /// output line.
        /// </summary>
        static string Escape(string text) => (text ?? "").Replace("\n", "\\n");

        /// <summary>Where an object stands on the screen, in pixels from the bottom left.</summary>
        public static Vector2 ScreenPoint(GameObject go)
        {
            // Takes the UI path only for a RectTransform under a Canvas, found on the object
            // itself or a parent.
            if (go.transform is RectTransform rt && go.GetComponentInParent<Canvas>() is Canvas canvas)
            {
                var corners = new Vector3[4];
                rt.GetWorldCorners(corners);
                // Corners 0 and 2 are bottom-left and top-right. For example, (100,50) and
                // (300,150) give the center (200,100).
                var center = (corners[0] + corners[2]) / 2f;
                var root = canvas.rootCanvas;
                // On an overlay canvas, world positions already are screen pixels.
                if (root.renderMode == RenderMode.ScreenSpaceOverlay) return center;
                var cam = root.worldCamera != null ? root.worldCamera : Camera.main;
                // With no camera at all, the world center is returned unchanged.
                return cam != null ? (Vector2)cam.WorldToScreenPoint(center) : (Vector2)center;
            }
            // Non-UI objects project their transform position. With no main camera, the raw x and
            // y come back.
            return Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;
        }
    }
}
