using VelvaLin.AdsSystem.AdsServices.Admob;

namespace CheatSystem
{
    public class ButtonCheat_HideAllBanner : ButtonCheatBase
    {
        protected override void Button_OnClick()
        {
            AdmobBannerService.instance.DestroyAllBanner();
        }
    }
}
