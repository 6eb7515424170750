/*
 * Builds the emission-and-fly demo on a canvas drawn by the UI camera: a coin target at the top, a
 * chest as the emission source, and a Collect button. All of them go to TestEmissionAndFlyEffect
 * along with a full-screen coin effect. CameraCanvas and Effect are public and reused by other
 * scenes. The coin cell prefab behind Effect is made once and kept in a static field.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.UI;
using VelvaLin.UI.EmissionAndFlyEffectSystem.Demo;
using B = Host.Build;

namespace Host
{
    /// <summary>The emission-and-fly demo: ButtonCollect sends coins from the chest (EmissionAndFlyEffectUI) to DestFlyPoint at the top, drawn by the GameItemEmissionAndFlyEffectUI over the screen.</summary>
    public static class TestEmissionAndFlyEffectScene
    {
        public const string Name = "TestEmissionAndFlyEffect";

        /// <summary>
        /// Built on the first Effect call and shared by every later effect, including the ones
        /// other scenes make.
        /// </summary>
        static GameObject cellPrefab;

        public static void Build()
        {
            AudioSetup.Build();
            var canvas = CameraCanvas();
            var dest = B.Rect("DestFlyPoint", canvas, 120, 120, 0, 800);
            dest.gameObject.AddComponent<Image>().sprite = Sprite.Blank("coin");

            var source = B.Rect("EmissionAndFlyEffectUI", canvas, 200, 200, 0, -300);
            source.gameObject.AddComponent<Image>().sprite = Sprite.Blank("chest");
            // The chest's own rect is its cell container; B.Set hands the component back so it can
            // go to the demo.
            var emission = B.Set(source.gameObject.AddComponent<EmissionAndFlyEffectUI>(), "cellContainer", source);

            var button = B.Rect("ButtonCollect", canvas, 500, 140, 0, -700);
            button.gameObject.AddComponent<Image>();
            B.Rect("Label", button, 500, 140).gameObject.AddComponent<TextMeshProUGUI>().text = "Collect";

            var demo = B.Add<TestEmissionAndFlyEffect>("TestEmissionAndFlyEffect");
            B.Set(demo, "emissionAndFlyEffectUI", emission);
            B.Set(demo, "gameItemEmissionAndFlyEffectUI", Effect(canvas));
            B.Set(demo, "buttonCollect", button.gameObject.AddComponent<Button>());
            B.Set(demo, "destFlyPoint", dest);
        }

        /// <summary>A root canvas drawn by the UI camera (GUICamera, kept across scenes), as the game's canvases are.</summary>
        public static RectTransform CameraCanvas()
        {
            // Reuses the camera of an existing GUICamera instance. A new one is made only when
            // there is no instance or it has no camera.
            Camera camera = GUICamera.Instance != null ? GUICamera.Instance.Camera : null;
            if (camera == null)
            {
                camera = B.Object("GUICamera", null, typeof(Camera), typeof(GUICamera)).GetComponent<Camera>();
                // The camera is placed at z -10, in front of objects at z 0.
                camera.transform.position = new Vector3(0, 0, -10);
            }
            var canvas = B.Canvas();
            canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            canvas.GetComponent<Canvas>().worldCamera = camera;
            return canvas;
        }

        /// <summary>The coin effect over the whole screen (its cells: "Cell" with an "Icon"), with its emission and landing sounds.</summary>
        public static GameItemEmissionAndFlyEffectUI Effect(Transform canvas)
        {
            // The cell prefab is built only once, with no parent and with BuildingAsset set.
            if (cellPrefab == null)
            {
                Engine.BuildingAsset = true;
                cellPrefab = B.Rect("Cell", null, 80, 80).gameObject;
                B.Rect("Icon", cellPrefab.transform, 80, 80).gameObject.AddComponent<Image>().sprite = Sprite.Blank("coin");
                Engine.BuildingAsset = false;
            }
            var rect = B.Rect("GameItemEmissionAndFlyEffectUI", canvas, 1080, 1920);
            var effect = B.Set(rect.gameObject.AddComponent<GameItemEmissionAndFlyEffectUI>(), "cellContainer", rect);
            B.Set(effect, "cellPrefab", cellPrefab);
            B.Set(effect, "emissionSfx", AudioSetup.Asset("coin_emission", "SFX", 0.3f));
            B.Set(effect, "cellFlyFinishedSfx", AudioSetup.Asset("coin_collect", "SFX", 0.2f));
            return effect;
        }
    }
}
