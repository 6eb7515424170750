/*
 * Cheat button that flips CheatDI.IsEnableCheatUiInGame and labels itself with the action the next
 * click will perform.
 */
using TMPro;
using UnityEngine;


namespace CheatSystem
{
    public class ButtonCheat_EnableDisableCheatUiInGame : ButtonCheatBase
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
            // The text names the opposite of the current state: while the flag is true the button
            // offers to disable.
            if (CheatDI.IsEnableCheatUiInGame)
                textButton.text = "Disable Cheat UI In game";
            else
                textButton.text = "Enable Cheat UI In game";
        }
        //--------------------------------------------------------------------------------------\\

        protected override void Button_OnClick()
        {
            // The stored flag is inverted in place, and the label is rebuilt from the stored value
            // afterwards.
            CheatDI.IsEnableCheatUiInGame = CheatDI.IsEnableCheatUiInGame == false;

            UpdateTextButton();
        }
        //--------------------------------------------------------------------------------------\\
    }
}
