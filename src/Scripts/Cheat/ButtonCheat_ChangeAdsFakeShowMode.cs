/*
 * Cheat button that toggles the fake ad service's show mode between Normal and Silent and shows
 * the current mode on its label. The label starts from FakeAdsService.instance when the object is
 * enabled. Each click stores the other mode through AdsDI and relabels with that value.
 */
using TMPro;
using UnityEngine;
using VelvaLin.AdsSystem.AdsServices.Fake;
using DataSystem.Ads;


namespace CheatSystem
{
    public class ButtonCheat_ChangeAdsFakeShowMode : ButtonCheatBase
    {
        [SerializeField] private TextMeshProUGUI textButton;
        //--------------------------------------------------------------------------------------\\

        private void OnEnable()
        {
            FakeAdsShowMode showMode = FakeAdsService.instance.ShowMode;

            UpdateTextButton(showMode);
        }
        //--------------------------------------------------------------------------------------\\

        private void UpdateTextButton(FakeAdsShowMode showMode)
        {
            textButton.text = $"Change Fake Ads Show Mode (Now '{showMode.ToString()}')";
        }
        //--------------------------------------------------------------------------------------\\

        protected override void Button_OnClick()
        {
            FakeAdsShowMode currentAdsMode = FakeAdsService.instance.ShowMode;
            FakeAdsShowMode nextAdsMode;

            switch (currentAdsMode)
            {
                case FakeAdsShowMode.Normal:
                    nextAdsMode = FakeAdsShowMode.Silent;
                    break;
                case FakeAdsShowMode.Silent:
                    nextAdsMode = FakeAdsShowMode.Normal;
                    break;

                //throws
                default:
                    // A show mode other than Normal or Silent throws here, before anything is
                    // written or relabelled.
                    throw new System.ArgumentOutOfRangeException(nameof(currentAdsMode), currentAdsMode, null);
            }

            // The write goes to AdsDI while the read came from FakeAdsService.instance, so the
            // label reflects what was written, not a fresh read.
            AdsDI.ShowMode = nextAdsMode;

            UpdateTextButton(nextAdsMode);
        }
        //--------------------------------------------------------------------------------------\\
    }
}
