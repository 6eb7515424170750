/*
 * Outcome of validating a rewarded ad, with the service id and placement name chosen to show.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterValidateRewardedData : AdsEventDataBase
    {
        public ValidateRewardedResult validateResult;
        public string adsServiceIdWillShow;
        public string adsPlacementNameWillShow;
    }
}
