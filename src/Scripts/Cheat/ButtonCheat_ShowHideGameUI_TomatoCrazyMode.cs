using TMPro;
using UnityEngine;
using PropertySystem.Table;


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
            if (TDO.Table_10_Game.IsShowUI_TomatoCrazyMode)
                textButton.text = "Hide Game UI (TomatoCrazyMode)";
            else
                textButton.text = "Show Game UI (TomatoCrazyMode)";
        }
        //--------------------------------------------------------------------------------------\\

        protected override void Button_OnClick()
        {
            TDO.Table_10_Game.IsShowUI_TomatoCrazyMode = TDO.Table_10_Game.IsShowUI_TomatoCrazyMode == false;

            UpdateTextButton();
        }
        //--------------------------------------------------------------------------------------\\
    }
}
