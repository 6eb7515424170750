/*
 * Outcome of an app-open show, with the service id and placement that showed it.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterShowAppOpenData : AdsEventDataBase
    {
        public ShowAppOpenResult showResult;
        public string adsServiceIdShowed;
        public string adsPlacementNameShowed;
    }
}
