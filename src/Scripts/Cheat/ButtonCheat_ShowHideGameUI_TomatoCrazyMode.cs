/*
 * Cheat button that toggles the static TomatoCrazyMode.IsShowUI flag and keeps its label
 * describing the opposite action.
 */
using TMPro;
using UnityEngine;
using TomatoCrazy;


namespace CheatSystem
{
    public class ButtonCheat_ShowHideGameUI_TomatoCrazyMode : ButtonCheatBase
    {
        [SerializeField] private TextMeshProUGUI textButton;
        //--------------------------------------------------------------------------------------\\

        private void OnEnable()
        {
            UpdateTextButton();
        }
        //--------------------------------------------------------------------------------------\\

        private void UpdateTextButton()
        {
            // The label offers Hide while the UI is shown and Show while it is hidden, so it
            // always names what a click will do.
            if (TomatoCrazyMode.IsShowUI)
                textButton.text = "Hide Game UI (TomatoCrazyMode)";
            else
                textButton.text = "Show Game UI (TomatoCrazyMode)";
        }
        //--------------------------------------------------------------------------------------\\

        protected override void Button_OnClick()
        {
            // The static flag is negated, then the label is recomputed from that same flag.
            TomatoCrazyMode.IsShowUI = TomatoCrazyMode.IsShowUI == false;

            UpdateTextButton();
        }
        //--------------------------------------------------------------------------------------\\
    }
}
