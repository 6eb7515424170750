/*
 * Defines banner positions, show/hide actions and cell states, plus subjects for the banner
 * lifecycle and for the validate and show phases. BannerPhaseEvents also keeps a set of placement
 * names marked as showing. SetShowing writes that set, CheckIsShowingOrWillShow reads it, and
 * cancelling a premium banner clears one name through SetShowing. A show that reaches no service
 * is reported to AdsManager.Banner as NotReady.
 */
using System.Collections.Generic;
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
        BottomRight,
        None
    }
    /// <summary>
    /// None is pinned to 0, so a default-initialised BannerAction reads None.
    /// </summary>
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

        public void OnBannerAdsShowing() => AdsDebug.Log("Banner ads showing");
    }
    public class BannerPhaseEvents
    {
        public readonly Subject<OnAfterValidateBannerData> OnAfterValidate = new Subject<OnAfterValidateBannerData>();
        public readonly Subject<OnAfterShowBannerData> OnAfterShow = new Subject<OnAfterShowBannerData>();

        /// <summary>
        /// Being a set, marking a name twice keeps one entry and a single removal clears it; a name
        /// never marked reads as not showing.
        /// </summary>
        private readonly HashSet<string> listPlacementShowing = new HashSet<string>();

        public void OnBannerLoadPlacement(AdsReadyData adsReadyData) => AdsDebug.Log($"Banner load placement {adsReadyData.placementName}");

        /// <summary>A show that did not reach a service: its show completes as failed.</summary>
        public void OnBannerShowPlacement(AdsReadyData adsReadyData, Dictionary<object, object> parameters)
        {
            // The ?. passes a null name on when placement is null instead of throwing, but
            // adsReadyData itself must not be null.
            AdsManager.Banner.NotifyAfterShowBanner(adsReadyData.placement?.placementName, ShowBannerResult.NotReady, parameters);
        }

        internal void SetShowing(string placementName, bool showing)
        {
            if (showing)
                listPlacementShowing.Add(placementName);
            else
                listPlacementShowing.Remove(placementName);
        }

        public bool CheckIsShowingOrWillShow(string placementName) => listPlacementShowing.Contains(placementName);

        /// <summary>
        /// Returns true on every call, whatever the showing set holds.
        /// </summary>
        public bool IsAnyDone() => true;

        public void CancelBannerPremiumJustShowed(string placementName) => SetShowing(placementName, false);
    }
}
