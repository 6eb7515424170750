/*
 * Outcome of validating a native ad, with the service id and placement name chosen to show.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterValidateNativeData : AdsEventDataBase
    {
        public ValidateNativeResult validateResult;
        public string adsServiceIdWillShow;
        public string adsPlacementNameWillShow;
    }
}
