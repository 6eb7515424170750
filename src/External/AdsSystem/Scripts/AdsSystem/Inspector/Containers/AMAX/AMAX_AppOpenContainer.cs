/*
 * Declares the app-open cell states and two groups of subjects. AppOpenEvents covers the ad's own
 * lifecycle: loaded, load failed, displayed, display failed and closed. AppOpenPhaseEvents covers
 * the system's after-validate and after-show phases. Every subject is created with its holder and
 * kept in a readonly field, so the same instance serves for that holder's whole life.
 */
using UnityEngine;
using VelvaLin.RxSystem;

namespace VelvaLin.AdsSystem
{
    public enum AppOpenAdsCellStatus
    {
        Failed = -1,
        WaitToLoad = 0,
        Loading = 1,
        WaitToShow = 2,
        Showing = 3,
        ShowSuccess = 4,
    }
    public class AppOpenEvents
    {
        public readonly Subject<OnAppOpenLoadedData> OnLoaded = new Subject<OnAppOpenLoadedData>();
        public readonly Subject<OnAppOpenLoadFailedData> OnLoadFailed = new Subject<OnAppOpenLoadFailedData>();
        public readonly Subject<OnAppOpenDisplayedData> OnDisplayed = new Subject<OnAppOpenDisplayedData>();
        public readonly Subject<OnAppOpenDisplayFailedData> OnDisplayFailed = new Subject<OnAppOpenDisplayFailedData>();
        public readonly Subject<OnAppOpenClosedData> OnClosed = new Subject<OnAppOpenClosedData>();
    }
    public class AppOpenPhaseEvents
    {
        public readonly Subject<OnAfterValidateAppOpenData> OnAfterValidate = new Subject<OnAfterValidateAppOpenData>();
        public readonly Subject<OnAfterShowAppOpenData> OnAfterShow = new Subject<OnAfterShowAppOpenData>();
    }
}
