/*
 * Outcome of a native ad show, with the service id and placement that showed it.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterShowNativeData : AdsEventDataBase
    {
        public ShowNativeResult showResult;
        public string adsServiceIdShowed;
        public string adsPlacementNameShowed;
    }
}
