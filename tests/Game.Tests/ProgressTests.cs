/*
 * Checks that a Progressor turns a value between its min and max into a progress share and passes
 * that share to its attached targets: image fill, text, colour, marker position and active
 * objects. Some targets show the share at once, while targets on the animated value reach it over
 * several frames. Each test builds its scene with Play.Scene, from the example scene or from
 * components added in code through NewProgressor. It then sets values and reads the targets back,
 * running frames with Play.Frames wherever animation is involved.
 */
using System.Collections.Generic;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.UI.ProgressSystem;
using VelvaLin.UI.ProgressSystem.Example;
using Xunit;

namespace Game.Tests
{
    public class ProgressTests
    {
        [Fact]
        public void TestProgressor_drives_fill_text_colour_and_marker_and_the_animated_value_catches_up()
        {
            Play.Scene(TestProgressorScene.Build);
            var test = Object.FindObjectOfType<TestProgressor>();
            var fill = GameObject.Find("Fill").GetComponent<Image>();
            var text = GameObject.Find("Text").GetComponent<TMP_Text>();
            var colour = GameObject.Find("Colour").GetComponent<Image>();
            var marker = (RectTransform)GameObject.Find("Marker").transform;
            var colourTarget = colour.GetComponent<ProgressTargetImageChangeColor>();

            // After one frame, the text and colour already show half, but the fill follows the
            // animated value, which has only just started moving.
            Play.Frames();
            Assert.Equal("50%", text.text);
            Assert.Equal(Color.Lerp(colourTarget.emptyColor, colourTarget.fillColor, 0.5f), colour.color);
            Assert.InRange(fill.fillAmount, 0.001f, 0.02f);
            // About a second of frames lets the animated fill settle on 0.5.
            Play.Frames(61);
            Assert.Equal(0.5f, fill.fillAmount, 3);
            // The test expects the marker at x 0 at half progress and at x 200 at three quarters.
            Assert.Equal(0f, marker.anchoredPosition.x, 1);

            test.minValue = 0;
            test.maxValue = 200;
            // With a range of 0 to 200, a value of 150 gives (150 - 0) / 200 = 0.75, shown as 75%.
            test.value = 150;
            Play.Frames();
            Assert.Equal("75%", text.text);
            Assert.Equal(Color.Lerp(colourTarget.emptyColor, colourTarget.fillColor, 0.75f), colour.color);
            // The fill drops at once to about 0.25 as a share of the wider range. It then climbs
            // at the same pace, reaching 0.5 after 60 frames and 0.75 after 61 more.
            Assert.InRange(fill.fillAmount, 0.25f, 0.26f);
            Play.Frames(60);
            Assert.Equal(0.5f, fill.fillAmount, 2);
            Play.Frames(61);
            Assert.Equal(0.75f, fill.fillAmount, 3);
            Assert.Equal(200f, marker.anchoredPosition.x, 1);
        }

        /// <summary>
        /// Fills serialized fields by name. Each of the four events gets a fresh
        /// ProgressorUnityEvent so that tests can add listeners to it. The targets list keeps the
        /// order passed in.
        /// </summary>
        static Progressor NewProgressor(float min, float max, params ProgressTarget[] targets)
        {
            var progressor = Build.Add<Progressor>("Progressor");
            Build.Set(progressor, "minValue", min);
            Build.Set(progressor, "maxValue", max);
            Build.Set(progressor, "listProgressTarget", new List<ProgressTarget>(targets));
            foreach (var e in new[] { "onValueChanged", "onProgressChanged", "onAnimateValueChanged", "onAnimateProgressChanged" })
                Build.Set(progressor, e, new ProgressorUnityEvent());
            return progressor;
        }

        [Fact]
        public void Targets_follow_inverse_progress_whole_numbers_and_thresholds()
        {
            Progressor progressor = null;
            ProgressTargetImage inverse = null, ranged = null;
            ProgressTargetTextMeshProValueAndMaxValueSimple valueText = null;
            ProgressTargetSetActiveGameObject full = null;
            GameObject star = null;
            Play.Scene(() =>
            {
                inverse = Build.Add<ProgressTargetImage>("Inverse");
                inverse.image = inverse.gameObject.AddComponent<Image>();
                inverse.targetProgress = TargetProgress.InverseProgress;
                ranged = Build.Add<ProgressTargetImage>("Ranged");
                ranged.image = ranged.gameObject.AddComponent<Image>();
                ranged.min = 20;
                valueText = Build.Add<ProgressTargetTextMeshProValueAndMaxValueSimple>("ValueText");
                Build.Set(valueText, "textMeshPro", valueText.gameObject.AddComponent<TextMeshProUGUI>());
                star = Build.Object("Star");
                full = Build.Add<ProgressTargetSetActiveGameObject>("Full");
                full.listGameObject = new List<GameObject> { star };
                progressor = NewProgressor(0, 10, inverse, ranged, valueText, full);
                progressor.WholeNumbers = true;
            });

            progressor.Value = 2.6f;
            // WholeNumbers rounds the set value, so 2.6 is stored as 3.
            Assert.Equal(3f, progressor.Value);
            // An inverse target shows 1 - progress, so 1 - 0.3 = 0.7.
            Assert.Equal(0.7f, inverse.image.fillAmount, 4);
            // With min 20, the fill runs from 0.2 to 1 rather than from 0 to 1: 0.2 + 0.8 × 0.3 =
            // 0.44.
            Assert.Equal(0.2f + 0.8f * 0.3f, ranged.image.fillAmount, 4);
            Assert.Equal("3 / 10", valueText.GetComponent<TMP_Text>().text);
            // The star object stays inactive until the value reaches max.
            Assert.False(star.activeSelf);
            Assert.False(progressor.IsProgressMax);

            progressor.Value = 10;
            Assert.True(star.activeSelf);
            Assert.True(progressor.IsProgressMax);
            Assert.Equal(0f, inverse.image.fillAmount);
        }

        [Fact]
        public void Silent_sets_update_targets_without_events_and_interpolate_closes_a_share_each_frame()
        {
            Progressor progressor = null;
            ProgressTargetImage animated = null;
            Play.Scene(() =>
            {
                animated = Build.Add<ProgressTargetImage>("Animated");
                animated.image = animated.gameObject.AddComponent<Image>();
                animated.targetProgress = TargetProgress.AnimateProgress;
                progressor = NewProgressor(0, 100, animated);
                progressor.AnimateValueMode = AnimateValueMode.Interpolate;
                progressor.AnimateValueSpeed = 0.5f;
            });
            int changes = 0;
            progressor.onValueChanged.AddListener(p => changes++);

            // A silent set moves both the value and the animated value, updating targets without
            // raising onValueChanged.
            progressor.SetValueAndAnimateValueSilent(40);
            Assert.Equal(0, changes);
            Assert.Equal(0.4f, animated.image.fillAmount, 4);

            progressor.Value = 80;
            Assert.Equal(1, changes);
            Play.Frames();
            // Interpolate at speed 0.5 closes half the remaining gap each frame: 40 to 60, then 60
            // to 70.
            Assert.Equal(60f, progressor.AnimateValue, 2);
            Play.Frames();
            Assert.Equal(70f, progressor.AnimateValue, 2);
        }
    }
}
