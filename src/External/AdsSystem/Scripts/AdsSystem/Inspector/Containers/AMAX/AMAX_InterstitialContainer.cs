/*
 * Declares the interstitial cell states and two groups of subjects. InterstitialEvents covers the
 * ad's own lifecycle: loaded, load failed, displayed, display failed and closed.
 * InterstitialPhaseEvents covers the system's after-validate and after-show phases. Each subject
 * sits in a readonly field, so a holder keeps the same instance throughout.
 */
using UnityEngine;
using VelvaLin.RxSystem;

namespace VelvaLin.AdsSystem
{
    public enum InterstitialAdsCellStatus
    {
        Failed = -1,
        WaitToLoad = 0,
        Loading = 1,
        WaitToShow = 2,
        Showing = 3,
        ShowSuccess = 4,
    }
    public class InterstitialEvents
    {
        public readonly Subject<OnInterstitialLoadedData> OnLoaded = new Subject<OnInterstitialLoadedData>();
        public readonly Subject<OnInterstitialLoadFailedData> OnLoadFailed = new Subject<OnInterstitialLoadFailedData>();
        public readonly Subject<OnInterstitialDisplayedData> OnDisplayed = new Subject<OnInterstitialDisplayedData>();
        public readonly Subject<OnInterstitialDisplayFailedData> OnDisplayFailed = new Subject<OnInterstitialDisplayFailedData>();
        public readonly Subject<OnInterstitialClosedData> OnClosed = new Subject<OnInterstitialClosedData>();
    }
    public class InterstitialPhaseEvents
    {
        public readonly Subject<OnAfterValidateInterstitialData> OnAfterValidate = new Subject<OnAfterValidateInterstitialData>();
        public readonly Subject<OnAfterShowInterstitialData> OnAfterShow = new Subject<OnAfterShowInterstitialData>();
    }
}
