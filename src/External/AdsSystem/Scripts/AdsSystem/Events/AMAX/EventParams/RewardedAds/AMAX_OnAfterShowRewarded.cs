/*
 * Outcome of a rewarded show, with the service id and placement that showed it.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterShowRewardedData : AdsEventDataBase
    {
        public ShowRewardedResult showResult;
        public string adsServiceIdShowed;
        public string adsPlacementNameShowed;
    }
}
