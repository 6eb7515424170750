/*
 * Outcome of a banner show, naming the service and placement that showed, plus a separate success
 * flag.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterShowBannerData : AdsEventDataBase
    {
        public ShowBannerResult showResult;
        public string adsServiceIdShowed;
        public string adsPlacementNameShowed;
        public bool isShowSuccess;
    }
}
