/*
 * Tints a background Image to match the tab state: Normal and Selected each get a serialized
 * colour, and any other state keeps the last colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.TabSystem
{
    public class TabButtonChangeColor : TabButton
    {
        [SerializeField] private Image imageBackground;
        [SerializeField] private Color normalColor;
        [SerializeField] private Color selectedColor;
        
        protected override void Reset()
        {
            // Channel values are divided by 255 to fit Unity's 0 to 1 range, and alpha stays 1.
            normalColor = new Color(5f / 255f, 50f / 255f, 60f / 255f);
            selectedColor = new Color(122f / 255f, 188f / 255f, 176f / 255f);
        }

        public override void OnTabViewTransition()
        {
            if (tabState == ETabState.Normal)
                imageBackground.color = normalColor;
            else if (tabState == ETabState.Selected)
                imageBackground.color = selectedColor;
        }
    }
}
