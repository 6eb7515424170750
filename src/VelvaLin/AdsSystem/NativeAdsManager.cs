using System.Collections.Generic;
using System.Linq;
using DataSystem.Ads;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public partial class NativeAdsManager
    {
        /// <summary>Load requests allowed in a day.</summary>
        public int MinNumberRequestAdsOnDay = 100;

        /// <summary>Seconds after a show before the next can show (0: none).</summary>
        public int CappingShowAds;

        /// <summary>Seconds to wait between two show requests.</summary>
        public int NumberOfSecondsWaitingForEachRequest;

        /// <summary>
        /// UTC day number of the last counted request.
        /// </summary>
        private long requestDay;

        public int FlagNumberRequestAdsOnDay { get; private set; }
        public long TimeCappingShowAds { get; private set; }
        public long FlagTimeWaitingNextRequest { get; private set; }
        public float CanShowAgainTime { get; private set; }
        public float LastTimeOpennedAds { get; set; }
        public long LastTimeOpennedAdsUnbiased { get; set; }

        internal NativeAdsService AdsService => (NativeAdsService)adsSelector.Preferred;

        private bool serviceIsReady => AdsService != null;

        private string Key => nameof(NativeAdsManager);

        private GameObject gameObject => AdsManager.gameObject;

        /// <summary>No native ad shows once ads are removed.</summary>
        private bool CanShowAds => !AdsDI.IsRemovedAdsForever();

        /// <summary>
        /// Capping lasts while its end time, in Unix seconds, is still ahead; with CappingShowAds
        /// at 0, StartCapping ends it at once.
        /// </summary>
        private bool IsCapping => TimeCappingShowAds > UniTime.UtcNowUnix;

        private ShowNativeResult FailResult => new ShowNativeResult(false);

        /// <summary>
        /// Rebuilt on each read; two placements with the same name make ToDictionary throw.
        /// </summary>
        private Dictionary<string, AdsPlacement> DictPlacementNameToAdsPlacement => AdsService.GetListPlacement().ToDictionary(p => p.placementName);

        /// <summary>A native ad does not show over a full-screen ad.</summary>
        private bool CheckConditionForCloseMode() => !AdsManager.IsShowingAnyFullScreenAds();

        /// <summary>Counts a load request in today's requests.</summary>
        public void SetFlagNumberRequestAdsOnDay()
        {
            // Whole UTC days since 1970, so the count resets at UTC midnight: 172800 s gives day
            // 2.
            long day = UniTime.UtcNowUnix / 86400;
            if (day != requestDay)
            {
                requestDay = day;
                FlagNumberRequestAdsOnDay = 0;
            }
            FlagNumberRequestAdsOnDay++;
        }

        /// <summary>Whether shows are capped.</summary>
        public bool GetIsUseCapping() => CappingShowAds > 0;

        /// <summary>Starts the capping after a show.</summary>
        public void StartCapping() => TimeCappingShowAds = UniTime.UtcNowUnix + CappingShowAds;

        private void OnAfterShowNative(AdsReadyData adsReadyData, Dictionary<object, object> parameters, ShowNativeResult result, OnAfterShowNativeData data)
        {
            data.showResult = result;
            // The chained assignments give both id fields the same value, and likewise both name
            // fields.
            data.adsServiceId = data.adsServiceIdShowed = adsReadyData.AdsServiceId;
            data.placementName = data.adsPlacementNameShowed = adsReadyData.placementName;
            data.parameters = parameters;
            PhaseEvents.OnAfterShow.Send(data);
        }
    }
}
