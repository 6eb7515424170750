using TMPro;
using UnityEngine;
using VelvaLin.AdsSystem.AdsServices.Fake;
using VelvaLin.AdsSystem.CoreServices;


namespace CheatSystem
{
    public class ButtonCheat_ChangeAdsFakeActiveMode : ButtonCheatBase
    {
        [SerializeField] private TextMeshProUGUI textButton;
        //--------------------------------------------------------------------------------------\\

        private void OnEnable()
        {
            FakeAdsActiveMode activeMode = FakeAdsService.instance.activeMode;

            UpdateTextButton(activeMode);
        }
        //--------------------------------------------------------------------------------------\\

        private void UpdateTextButton(FakeAdsActiveMode activeMode)
        {
            textButton.text = $"Change Fake Ads Active Mode (Now '{activeMode.ToString()[..^4]}')";
        }
        //--------------------------------------------------------------------------------------\\

        protected override void Button_OnClick()
        {
            FakeAdsActiveMode currentAdsMode = FakeAdsService.instance.activeMode;
            FakeAdsActiveMode nextAdsMode;

            switch (currentAdsMode)
            {
                case FakeAdsActiveMode.Active:
                    nextAdsMode = FakeAdsActiveMode.Deactive;
                    break;
                case FakeAdsActiveMode.Deactive:
                    nextAdsMode = FakeAdsActiveMode.Active;
                    break;

                //throws
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(currentAdsMode), currentAdsMode, null);
            }

            AdsDI.ActiveMode = nextAdsMode;

            UpdateTextButton(nextAdsMode);
        }
        //--------------------------------------------------------------------------------------\\
    }
}
