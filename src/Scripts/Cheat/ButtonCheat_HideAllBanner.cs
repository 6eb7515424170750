/*
 * Cheat button that hides all banner ads through AdsManager when clicked.
 */
using VelvaLin.AdsSystem;

namespace CheatSystem
{
    public class ButtonCheat_HideAllBanner : ButtonCheatBase
    {
        protected override void Button_OnClick()
        {
            AdsManager.Banner.HideAll();
        }
    }
}
