/*
 * Static analytics events for interstitial and rewarded ads. NotifyLoaded reports load results.
 * TrackInterstitial and TrackRewarded report the validated placement at once, then hook the show's
 * token so that displayed or failed, and the earned reward, are reported when it completes. Each
 * payload carries the service id and placement name, and successful views also add one to today's
 * "ads_watched" count in UEHistory under "interstitial" or "rewarded".
 */
using System;
using VelvaLin.AdsSystem.Core;
using VelvaLin.UserEventHistorySystem;

namespace VelvaLin.AdsSystem
{
    /// <summary>The ads events the analytics trackers hear, raised where the sub-managers' ads are picked, load, show and reward; watched ads are counted in the user's history.</summary>
    public partial class AdsManager
    {
        /// <summary>
        /// Static events: listeners subscribe on the type, not on a manager instance.
        /// </summary>
        public static event Action<OnAfterValidateInterstitialData> OnAfterValidateInterstitial;
        public static event Action<OnInterstitialLoadedData> OnInterstitialLoaded;
        public static event Action<OnInterstitialLoadFailedData> OnInterstitialLoadFailed;
        public static event Action<OnInterstitialDisplayedData> OnInterstitialDisplayed;
        public static event Action<OnInterstitialDisplayFailedData> OnInterstitialDisplayFailed;
        public static event Action<OnAfterValidateRewardedData> OnAfterValidateRewarded;
        public static event Action<OnRewardedLoadedData> OnRewardedLoaded;
        public static event Action<OnRewardedLoadFailedData> OnRewardedLoadFailed;
        public static event Action<OnRewardedDisplayedData> OnRewardedDisplayed;
        public static event Action<OnRewardedDisplayFailedData> OnRewardedDisplayFailed;
        public static event Action<OnEarnedRewardData> OnEarnedReward;

        /// <summary>
        /// Fills the fields every event shares. A service not yet bound by AdsService.Initialize
        /// gives a null service id rather than throwing, and parameters stay null.
        /// </summary>
        private static T Data<T>(SubAdsService service, string placementName) where T : AdsEventDataBase, new()
        {
            return new T { adsServiceId = service.AdsServiceProvider?.ServiceId, placementName = placementName };
        }

        /// <summary>A placement of the service has loaded (or failed to).</summary>
        internal static void NotifyLoaded(SubAdsService service, string placementName, bool success = true)
        {
            // Only interstitial and rewarded services raise load events here; a banner, MRec,
            // app-open or native service passes through without any event.
            if (service is InterstitialAdsService)
            {
                if (success) OnInterstitialLoaded?.Invoke(Data<OnInterstitialLoadedData>(service, placementName));
                else OnInterstitialLoadFailed?.Invoke(Data<OnInterstitialLoadFailedData>(service, placementName));
            }
            else if (service is RewardedAdsService)
            {
                if (success) OnRewardedLoaded?.Invoke(Data<OnRewardedLoadedData>(service, placementName));
                else OnRewardedLoadFailed?.Invoke(Data<OnRewardedLoadFailedData>(service, placementName));
            }
        }

        /// <summary>The interstitial picked to show is showing: the show's token ends as it closes.</summary>
        internal static void TrackInterstitial(AdsReadyData ready, WaitToken<ShowInterstitialResult> show)
        {
            // Raised at once, before the ad closes, with Success because the selector already
            // found this placement ready; the placement validated and the one to be shown are the
            // same.
            OnAfterValidateInterstitial?.Invoke(new OnAfterValidateInterstitialData { adsServiceId = ready.service.AdsServiceProvider?.ServiceId, placementName = ready.id, validateResult = ValidateInterstitialResult.Success, adsServiceIdWillShow = ready.service.AdsServiceProvider?.ServiceId, adsPlacementNameWillShow = ready.id });
            show.Done(result =>
            {
                // Finished and Skipped both count as displayed and add one to today's interstitial
                // count; any other result is reported as a display failure.
                if (result == ShowInterstitialResult.Finished || result == ShowInterstitialResult.Skipped)
                {
                    OnInterstitialDisplayed?.Invoke(Data<OnInterstitialDisplayedData>(ready.service, ready.id));
                    UEHistory.PlusAmountToday("ads_watched", "interstitial", 1);
                }
                else
                    OnInterstitialDisplayFailed?.Invoke(Data<OnInterstitialDisplayFailedData>(ready.service, ready.id));
            });
        }

        /// <summary>The rewarded ad picked to show is showing: the show's token ends as it closes, Finished when the reward is earned.</summary>
        internal static void TrackRewarded(AdsReadyData ready, WaitToken<ShowRewardedResult> show)
        {
            OnAfterValidateRewarded?.Invoke(new OnAfterValidateRewardedData { adsServiceId = ready.service.AdsServiceProvider?.ServiceId, placementName = ready.id, validateResult = ValidateRewardedResult.Success, adsServiceIdWillShow = ready.service.AdsServiceProvider?.ServiceId, adsPlacementNameWillShow = ready.id });
            show.Done(result =>
            {
                // Failed and NoAdsServiceReady raise only the display-failed event. Every other
                // result, for example Skipped, is reported as displayed, and only a successful one
                // also raises the reward event and adds to the history count.
                if (result.result == RewardedShowResult.Failed || result.result == RewardedShowResult.NoAdsServiceReady)
                {
                    OnRewardedDisplayFailed?.Invoke(Data<OnRewardedDisplayFailedData>(ready.service, ready.id));
                    return;
                }
                OnRewardedDisplayed?.Invoke(Data<OnRewardedDisplayedData>(ready.service, ready.id));
                if (result.Success)
                {
                    OnEarnedReward?.Invoke(Data<OnEarnedRewardData>(ready.service, ready.id));
                    UEHistory.PlusAmountToday("ads_watched", "rewarded", 1);
                }
            });
        }
    }
}
