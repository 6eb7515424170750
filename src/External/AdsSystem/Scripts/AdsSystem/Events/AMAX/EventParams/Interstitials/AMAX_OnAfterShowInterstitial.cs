/*
 * Outcome of an interstitial show, with the service id and placement name that showed it.
 */
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public class OnAfterShowInterstitialData : AdsEventDataBase
    {
        public ShowInterstitialResult showResult;
        public string adsServiceIdShowed;
        public string adsPlacementNameShowed;
    }
}
