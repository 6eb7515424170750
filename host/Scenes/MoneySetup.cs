using MoneyDisplayerSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The coin count at the top of a screen: a coin icon and its text, shown by a MoneyDisplayer, with the coin effect its added coins fly by.</summary>
    public static class MoneySetup
    {
        public static MoneyDisplayer CoinDisplay(Transform parent)
        {
            var rect = Build.Rect("CoinDisplayer", parent, 360, 120, 300, 860);
            rect.gameObject.SetActive(false);
            Build.Rect("IconCoin", rect, 100, 100, -120).gameObject.AddComponent<Image>().sprite = Sprite.Blank("coin");
            var text = Build.Rect("TextCoin", rect, 240, 100, 60).gameObject.AddComponent<TextMeshProUGUI>();
            var displayer = Build.Set(rect.gameObject.AddComponent<MoneyDisplayer>(), "textAmount", text);
            Build.Set(displayer, "emissionAndFlyEffect", TestEmissionAndFlyEffectScene.Effect(parent));
            rect.gameObject.SetActive(true);
            return displayer;
        }

        /// <summary>A button with its label.</summary>
        public static Button Button(string name, Transform parent, string label, float y)
        {
            var rect = Build.Rect(name, parent, 600, 140, 0, y);
            rect.gameObject.AddComponent<Image>();
            Build.Rect("Label", rect, 600, 140).gameObject.AddComponent<TextMeshProUGUI>().text = label;
            return rect.gameObject.AddComponent<Button>();
        }
    }
}
