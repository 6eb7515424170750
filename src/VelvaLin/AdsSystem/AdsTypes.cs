/*
 * Shared ad vocabulary: enums for formats, show results, failure causes, events and banner and
 * cell states, plus records that carry MRec show and hide data. It also holds a small dispatcher
 * that passes an AdsEvent and an untyped payload to its listeners, and a banner size in which a
 * non-positive dimension means no size.
 */
using System;
using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    public enum AdsFormat { Banner, Interstitial, Rewarded, AppOpen, Native, MRec }

    /// <summary>How a show ended; a result nobody filled reads as Failed.</summary>
    public enum ShowAdsResult { Failed, Success, Error, Timeout, Removed }

    public enum ShowAdsFailedCause { None, AdsIsNotReady, AllowOneMRecService, CannotSatisfyEnoughCondition, ServiceDoesNotHaveThisPlacement, MRecAdsService_NotSupport }

    public enum ShowAdsType { MRec }

    public enum AdsEvent { OnBeforeShowMRec, OnAfterShowMRecSuccess, OnAfterShowMRecError, OnAfterShowMRecFailed, OnBeforeHideMRec, OnAfterHideMRec }

    public enum AdsResultCode { SUCCESS, FAILED }

    public enum BannerEventType { OnBannerPhaseStart }

    public enum AdsShowStatus { None, Waiting, Success, Failed }

    public enum AdsCellState { Hidden, Showing }

    /// <summary>
    /// Positional records, so they get value equality and init-only properties from the record
    /// declaration.
    /// </summary>
    public record OnBeforeShowAdsData(ShowAdsType Type, string PlacementName, MRecPosition Position, MRecSize Size, string Where, Dictionary<object, object> Parameters);

    public record OnAfterShowAds(ShowAdsType Type, ShowMRecResult Result);

    public record OnBeforeHideAdsData(ShowAdsType Type, string PlacementName);

    public record OnAfterHideAds(ShowAdsType Type, string PlacementName);

    /// <summary>The ads events that sub-managers dispatch, with their data.</summary>
    public class AdsManagerEvents
    {
        public event Action<AdsEvent, object> OnAdsEvent;

        /// <summary>
        /// With no listeners subscribed, the dispatch does nothing.
        /// </summary>
        public void Dispatch(AdsEvent adsEvent, object data) => OnAdsEvent?.Invoke(adsEvent, data);
    }

    [Serializable]
    public class BannerSize
    {
        /// <summary>
        /// None has width and height 0, so IsNone on it is true.
        /// </summary>
        public static readonly BannerSize None = new BannerSize();

        public int width;
        public int height;

        /// <summary>
        /// Either dimension being zero or negative means no size; for example, 320 by 0 counts as
        /// none.
        /// </summary>
        public bool IsNone() => width <= 0 || height <= 0;
    }

    public static class BannerPositionExtensions
    {
        public static bool IsNone(this BannerPosition position) => position == BannerPosition.None;
    }
}
