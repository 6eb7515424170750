/*
 * Builds one Progressor and four progress targets on a canvas, then gives the Progressor to
 * TestProgressor. The Progressor has a max of 100 and animates linearly at speed 50. The fill bar
 * and the sliding marker follow AnimateProgress, and the percentage text and the colour swatch
 * follow Progress.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.UI.ProgressSystem;
using VelvaLin.UI.ProgressSystem.Example;

namespace Host
{
    /// <summary>The progress demo: TestProgressor's min, max and value drive a Progressor with a fill, a text, a colour and a moving marker.</summary>
    public static class TestProgressorScene
    {
        public const string Name = "TestProgressor";

        public static void Build()
        {
            var canvas = Host.Build.Canvas();

            // An 800-wide bar centred at y 100, spanning x -400 to 400.
            var fill = Host.Build.Rect("Fill", canvas, 800, 40, 0, 100).gameObject.AddComponent<Image>();
            var fillTarget = fill.gameObject.AddComponent<ProgressTargetImage>();
            Host.Build.Set(fillTarget, "targetProgress", TargetProgress.AnimateProgress);
            Host.Build.Set(fillTarget, "image", fill);

            var text = Host.Build.Rect("Text", canvas, 300, 60, 0, 200).gameObject.AddComponent<TextMeshProUGUI>();
            var textTarget = text.gameObject.AddComponent<ProgressTargetTextMeshPro>();
            Host.Build.Set(textTarget, "targetVariable", TargetVariable.Progress);
            // A multiplier of 100 with the "{0}%" format shows the progress as a percentage.
            Host.Build.Set(textTarget, "multiplier", 100f);
            Host.Build.Set(textTarget, "textFormat", "{0}%");
            Host.Build.Set(textTarget, "textMeshPro", text);

            var colour = Host.Build.Rect("Colour", canvas, 100, 100, 0, -100).gameObject.AddComponent<Image>();
            var colourTarget = colour.gameObject.AddComponent<ProgressTargetImageChangeColor>();
            Host.Build.Set(colourTarget, "targetProgress", TargetProgress.Progress);
            Host.Build.Set(colourTarget, "listImage", new List<Image> { colour });

            // The marker starts at x -400 and moves between anchoredPositionA (-400, 0) and
            // anchoredPositionB (400, 0), the same x range as the fill bar's edges.
            var marker = Host.Build.Rect("Marker", canvas, 40, 40, -400, 0);
            marker.gameObject.AddComponent<Image>();
            var markerTarget = marker.gameObject.AddComponent<ProgressTargetTwoAnchoredPosition>();
            Host.Build.Set(markerTarget, "targetProgress", TargetProgress.AnimateProgress);
            Host.Build.Set(markerTarget, "targetMove", marker);
            Host.Build.Set(markerTarget, "anchoredPositionA", new Vector3(-400, 0, 0));
            Host.Build.Set(markerTarget, "anchoredPositionB", new Vector3(400, 0, 0));

            var progressor = Host.Build.Add<Progressor>("Progressor", canvas);
            Host.Build.Set(progressor, "maxValue", 100f);
            Host.Build.Set(progressor, "animateValueMode", AnimateValueMode.Linear);
            Host.Build.Set(progressor, "animateValueSpeed", 50f);
            // All four targets share this one Progressor.
            Host.Build.Set(progressor, "listProgressTarget", new List<ProgressTarget> { fillTarget, textTarget, colourTarget, markerTarget });
            // Each of the four events gets its own new ProgressorUnityEvent instance.
            foreach (var e in new[] { "onValueChanged", "onProgressChanged", "onAnimateValueChanged", "onAnimateProgressChanged" })
                Host.Build.Set(progressor, e, new ProgressorUnityEvent());

            var test = Host.Build.Add<TestProgressor>("TestProgressor");
            Host.Build.Set(test, "progressor", progressor);
        }
    }
}
