/*
 * Banner manager pieces: after each show ends, NotifyAfterShowBanner counts successes against the
 * conditions, updates the phase state, and sends the result through both the phase event and
 * OnAfterShowBanner.
 */
using System;
using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    public partial class BannerAdsManager
    {
        /// <summary>Each show that ends, with its result.</summary>
        public event Action<OnAfterShowBannerData> OnAfterShowBanner;

        /// <summary>
        /// A null preferred service passes through the cast, but a service of another format throws
        /// InvalidCastException.
        /// </summary>
        private BannerAdsService BannerAdsService => (BannerAdsService)adsSelector.Preferred;

        private BannerAdsService AdsService => BannerAdsService;

        public bool IsDefaultPlacement(string placementName) => adsSelector.listService.Exists(s => s.GetPlacement(placementName)?.IsDefault() == true);

        internal void NotifyAfterShowBanner(string placementName, ShowBannerResult result, Dictionary<object, object> parameters)
        {
            bool isShowSuccess = result == ShowBannerResult.Success;
            // Only successful shows raise each condition's totalShowBannerAds; a null condition
            // list is skipped.
            if (isShowSuccess)
                listCondition?.ForEach(condition => condition.totalShowBannerAds++);
            // The phase state is updated before either after-show event is sent, so listeners see
            // the new showing state.
            PhaseEvents.SetShowing(placementName, isShowSuccess);
            OnAfterShowBannerData data = new OnAfterShowBannerData { showResult = result, isShowSuccess = isShowSuccess, placementName = placementName, adsPlacementNameShowed = placementName, parameters = parameters };
            PhaseEvents.OnAfterShow.Send(data);
            OnAfterShowBanner?.Invoke(data);
        }

        private void LoadAllButShowing() => LoadAllPlacementNotReady();
    }
}
