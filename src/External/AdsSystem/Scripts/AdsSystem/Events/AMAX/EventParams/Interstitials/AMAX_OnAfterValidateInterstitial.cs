/*
 * Outcome of validating an interstitial, with the service id and placement name chosen to show.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterValidateInterstitialData : AdsEventDataBase
    {
        public ValidateInterstitialResult validateResult;
        public string adsServiceIdWillShow;
        public string adsPlacementNameWillShow;
    }
}
