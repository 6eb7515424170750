/*
 * Outcome of validating a banner, with the service id and placement name chosen to show.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterValidateBannerData : AdsEventDataBase
    {
        public ValidateBannerResult validateResult;
        public string adsServiceIdWillShow;
        public string adsPlacementNameWillShow;
    }
}
