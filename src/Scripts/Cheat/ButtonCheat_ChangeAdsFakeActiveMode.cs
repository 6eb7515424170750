/*
 * Cheat button that cycles the fake ad service's active mode through Off, On and OnlyOnEditor,
 * then back to Off, and shows the current mode on its label. On enable, the label reads the mode
 * from FakeAdsService.instance. Each click reads the same instance, works out the next mode and
 * writes it through AdsDI.
 */
using TMPro;
using UnityEngine;
using VelvaLin.AdsSystem.AdsServices.Fake;
using DataSystem.Ads;


namespace CheatSystem
{
    public class ButtonCheat_ChangeAdsFakeActiveMode : ButtonCheatBase
    {
        [SerializeField] private TextMeshProUGUI textButton;
        //--------------------------------------------------------------------------------------\\

        private void OnEnable()
        {
            FakeAdsActiveMode activeMode = FakeAdsService.instance.ActiveMode;

            UpdateTextButton(activeMode);
        }
        //--------------------------------------------------------------------------------------\\

        private void UpdateTextButton(FakeAdsActiveMode activeMode)
        {
            textButton.text = $"Change Fake Ads Active Mode (Now '{activeMode.ToString()}')";
        }
        //--------------------------------------------------------------------------------------\\

        protected override void Button_OnClick()
        {
            FakeAdsActiveMode currentAdsMode = FakeAdsService.instance.ActiveMode;
            FakeAdsActiveMode nextAdsMode;

            switch (currentAdsMode)
            {
                case FakeAdsActiveMode.Off:
                    nextAdsMode = FakeAdsActiveMode.On;
                    break;
                case FakeAdsActiveMode.On:
                    nextAdsMode = FakeAdsActiveMode.OnlyOnEditor;
                    break;
                case FakeAdsActiveMode.OnlyOnEditor:
                    nextAdsMode = FakeAdsActiveMode.Off;
                    break;

                //throws
                default:
                    // Any enum value outside the three handled modes throws, so no mode is written
                    // and the label is left unchanged.
                    throw new System.ArgumentOutOfRangeException(nameof(currentAdsMode), currentAdsMode, null);
            }

            // The new mode is stored through AdsDI, while the current one was read from
            // FakeAdsService.instance. The label below takes nextAdsMode directly and does not
            // read the service again.
            AdsDI.ActiveMode = nextAdsMode;

            UpdateTextButton(nextAdsMode);
        }
        //--------------------------------------------------------------------------------------\\
    }
}
