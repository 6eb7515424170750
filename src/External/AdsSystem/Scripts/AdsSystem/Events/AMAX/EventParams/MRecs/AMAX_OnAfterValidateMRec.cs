/*
 * Outcome of validating an MRec ad, with the service id and placement name chosen to show.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterValidateMRecData : AdsEventDataBase
    {
        public ValidateMRecResult validateResult;
        public string adsServiceIdWillShow;
        public string adsPlacementNameWillShow;
    }
}
