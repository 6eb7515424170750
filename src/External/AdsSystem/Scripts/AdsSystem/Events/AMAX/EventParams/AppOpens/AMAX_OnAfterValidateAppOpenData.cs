/*
 * Outcome of validating an app-open ad, with the service id and placement chosen to show.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterValidateAppOpenData : AdsEventDataBase
    {
        public ValidateAppOpenResult validateResult;
        public string adsServiceIdWillShow;
        public string adsPlacementNameWillShow;
    }
}
