using TMPro;
using UnityEngine;
using VelvaLin.AdsSystem.AdsServices.Fake;
using VelvaLin.AdsSystem.CoreServices;


namespace CheatSystem
{
    public class ButtonCheat_ChangeAdsFakeShowMode : ButtonCheatBase
    {
        [SerializeField] private TextMeshProUGUI textButton;
        //--------------------------------------------------------------------------------------\\

        private void OnEnable()
        {
            FakeAdsShowMode showMode = FakeAdsService.instance.showMode;

            UpdateTextButton(showMode);
        }
        //--------------------------------------------------------------------------------------\\

        private void UpdateTextButton(FakeAdsShowMode showMode)
        {
            textButton.text = $"Change Fake Ads Show Mode (Now '{showMode.ToString()[..^4]}')";
        }
        //--------------------------------------------------------------------------------------\\

        protected override void Button_OnClick()
        {
            FakeAdsShowMode currentAdsMode = FakeAdsService.instance.showMode;
            FakeAdsShowMode nextAdsMode;

            switch (currentAdsMode)
            {
                case FakeAdsShowMode.Reward:
                    nextAdsMode = FakeAdsShowMode.Cancel;
                    break;
                case FakeAdsShowMode.Cancel:
                    nextAdsMode = FakeAdsShowMode.Skip;
                    break;
                case FakeAdsShowMode.Skip:
                    nextAdsMode = FakeAdsShowMode.Reward;
                    break;

                //throws
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(currentAdsMode), currentAdsMode, null);
            }

            AdsDI.ShowMode = nextAdsMode;

            UpdateTextButton(nextAdsMode);
        }
        //--------------------------------------------------------------------------------------\\
    }
}
