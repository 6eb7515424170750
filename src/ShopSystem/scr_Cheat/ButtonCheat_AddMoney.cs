/*
 * Cheat button that grants a fixed serialized amount of one money type through MoneyDI. Its label
 * shows that amount and the currency name from TextTable, looked up with the key
 * TI_Res_{moneyType}_Name. For an amount of 100, the label reads ":  + 100 " followed by that
 * localized name.
 */
using DataSystem.Money;
using TMPro;
using UnityEngine;
using VelvaLin.DataTableSystem.TextSystem;


namespace CheatSystem
{
    public class ButtonCheat_AddMoney : ButtonCheatBase
    {

        [SerializeField] private TextMeshProUGUI textButton;
        [SerializeField] private MoneyType moneyType;
        [SerializeField] private long amount;

        //--------------------------------------------------------------------------------------\\

        private void OnEnable()
        {
            textButton.text = $":  + {amount} {TextTable.instance[$"TI_Res_{moneyType}_Name"]}";
        }
        //--------------------------------------------------------------------------------------\\

        protected override void Button_OnClick()
        {
            // "cheat" and the class name are passed as the two trailing arguments along with the
            // grant.
            MoneyDI.PlusMoney(moneyType, amount, "cheat", nameof(ButtonCheat_AddMoney));
        }
        //--------------------------------------------------------------------------------------\\
    }
}
