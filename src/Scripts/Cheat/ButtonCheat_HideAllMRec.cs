using VelvaLin.AdsSystem.AdsServices.Admob;

namespace CheatSystem
{
    public class ButtonCheat_HideAllMRec : ButtonCheatBase
    {
        protected override void Button_OnClick()
        {
            AdmobMRecService.instance.DestroyAllMRec();
        }
    }
}
