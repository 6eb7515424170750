/*
 * Declares the MRec screen positions, show/hide actions and cell states. MRecEvents holds subjects
 * for the ad's lifecycle (loaded, load failed, displayed, closed), and MRecPhaseEvents holds
 * subjects for the after-validate and after-show phases. Unlike interstitials, there is no
 * display-failed subject.
 */
using UnityEngine;
using VelvaLin.RxSystem;

namespace VelvaLin.AdsSystem
{
    public enum MRecPosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        Centered,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
    /// <summary>
    /// None is 0, so a default-initialised MRecAction reads None.
    /// </summary>
    public enum MRecAction
    {
        None = 0,
        Show = 1,
        Hide = 2
    }
    public enum MRecAdsCellStatus
    {
        Failed = -1,
        WaitToLoad = 0,
        Loading = 1,
        Hiding = 2,
        Showing = 3
    }
    public class MRecEvents
    {
        public readonly Subject<OnMRecLoadedData> OnLoaded = new Subject<OnMRecLoadedData>();
        public readonly Subject<OnMRecLoadFailedData> OnLoadFailed = new Subject<OnMRecLoadFailedData>();
        public readonly Subject<OnMRecDisplayedData> OnDisplayed = new Subject<OnMRecDisplayedData>();
        public readonly Subject<OnMRecClosedData> OnClosed = new Subject<OnMRecClosedData>();
    }
    public class MRecPhaseEvents
    {
        public readonly Subject<OnAfterValidateMRecData> OnAfterValidate = new Subject<OnAfterValidateMRecData>();
        public readonly Subject<OnAfterShowMRecData> OnAfterShow = new Subject<OnAfterShowMRecData>();
    }
}
