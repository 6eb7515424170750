/*
 * Swaps the sprite on a background Image by tab state; any state other than Normal or Selected
 * keeps the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.TabSystem
{
    public class TabButtonChangeSprite : TabButton
    {
        [SerializeField] private Image imageBackground;
        [SerializeField] private Sprite normalSprite;
        [SerializeField] private Sprite selectedSprite;
        
        protected override void Reset()
        {
            // Defaults to an Image on the same GameObject, and stays null if there is none.
            imageBackground = GetComponent<Image>();
        }

        public override void OnTabViewTransition()
        {
            if (tabState == ETabState.Normal)
                imageBackground.sprite = normalSprite;
            else if (tabState == ETabState.Selected)
                imageBackground.sprite = selectedSprite;
        }
    }
}
