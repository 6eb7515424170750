/*
 * Cheat button that hides every MRec ad through AdsManager on click.
 */
using VelvaLin.AdsSystem;

namespace CheatSystem
{
    public class ButtonCheat_HideAllMRec : ButtonCheatBase
    {
        protected override void Button_OnClick()
        {
            AdsManager.MRec.HideAll();
        }
    }
}
