using UnityEngine;
using VelvaLin.RxSystem;

namespace VelvaLin.AdsSystem
{
    public enum BannerPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
    public enum BannerAction
    {
        None = 0,
        Show = 1,
        Hide = 2
    }
    public enum BannerAdsCellStatus
    {
        Failed = -1,
        WaitToLoad = 0,
        Loading = 1,
        Hiding = 2,
        Showing = 3
    }
    public class BannerEvents
    {
        public readonly Subject<OnBannerLoadedData> OnLoaded = new Subject<OnBannerLoadedData>();
        public readonly Subject<OnBannerLoadFailedData> OnLoadFailed = new Subject<OnBannerLoadFailedData>();
        public readonly Subject<OnBannerDisplayedData> OnDisplayed = new Subject<OnBannerDisplayedData>();
        public readonly Subject<OnBannerClosedData> OnClosed = new Subject<OnBannerClosedData>();
    }
    public class BannerPhaseEvents
    {
        public readonly Subject<OnAfterValidateBannerData> OnAfterValidate = new Subject<OnAfterValidateBannerData>();
        public readonly Subject<OnAfterShowBannerData> OnAfterShow = new Subject<OnAfterShowBannerData>();
    }
}
