
/*
 * Forwards AdsManager's interstitial and rewarded ad lifecycle events, and its paid-impression
 * event, to AppsFlyer through AppsFlyerHelper. Start subscribes each handler once. Each handler
 * builds an EventParam holding the ad network, adds the current scene name for the validation
 * events, and logs it under the matching AFEventKeys entry.
 */
namespace AnalyticsSystem
{
    using UnityEngine;
    using VelvaLin.AdsSystem;
    using VelvaLin.GameLogicSystem;

    public class ABI_Tracking_AppsFlyer : MonoBehaviour
    {
        private void Start()
        {
            InitEventUntilDestroy();
        }

        /// <summary>
        /// Subscribes seven handlers; a second call would register each one again and log every
        /// event twice.
        /// </summary>
        private void InitEventUntilDestroy()
        {
            AdsManager.OnAfterValidateInterstitial += Interstitial_OnAfterValidate;
            AdsManager.OnInterstitialLoaded += Interstitial_OnLoaded;
            AdsManager.OnInterstitialDisplayed += Interstitial_OnDisplayed;

            AdsManager.OnAfterValidateRewarded += Rewarded_OnAfterValidate;
            AdsManager.OnRewardedLoaded += Rewarded_OnLoaded;
            AdsManager.OnRewardedDisplayed += Rewarded_OnDisplayed;

            AdsManager.OnAdsPaid += OnAdsPaid;
        }

        #region Interstitial Ads

        private void Interstitial_OnAfterValidate(OnAfterValidateInterstitialData data)
        {
            // The scene name is read from GameManager.sceneSystem when the handler runs.
            AppsFlyerHelper.LogEvent(AFEventKeys.Interstitial_Try, new EventParam().Add(AFParameterKeys.ad_network, data.LoadingAssetInfo.AdsNetwork).Add(AFParameterKeys.scene_name, GameManager.sceneSystem.CurrentSceneName));
        }

        private void Interstitial_OnLoaded(OnInterstitialLoadedData data)
        {
            // Load and show events carry only the network name of the loaded or displaying asset.
            AppsFlyerHelper.LogEvent(AFEventKeys.Interstitial_Load, new EventParam().Add(AFParameterKeys.ad_network, data.LoadedAssetInfo.AdsNetwork));
        }

        private void Interstitial_OnDisplayed(OnInterstitialDisplayedData data)
        {
            AppsFlyerHelper.LogEvent(AFEventKeys.Interstitial_Show, new EventParam().Add(AFParameterKeys.ad_network, data.DisplayingAssetInfo.AdsNetwork));
        }

        #endregion Interstitial Ads

        #region Rewarded Ads

        private void Rewarded_OnAfterValidate(OnAfterValidateRewardedData data)
        {
            AppsFlyerHelper.LogEvent(AFEventKeys.Rewarded_Try, new EventParam().Add(AFParameterKeys.ad_network, data.LoadingAssetInfo.AdsNetwork).Add(AFParameterKeys.scene_name, GameManager.sceneSystem.CurrentSceneName));
        }

        private void Rewarded_OnLoaded(OnRewardedLoadedData data)
        {
            AppsFlyerHelper.LogEvent(AFEventKeys.Rewarded_Load, new EventParam().Add(AFParameterKeys.ad_network, data.LoadedAssetInfo.AdsNetwork));
        }

        private void Rewarded_OnDisplayed(OnRewardedDisplayedData data)
        {
            AppsFlyerHelper.LogEvent(AFEventKeys.Rewarded_Show, new EventParam().Add(AFParameterKeys.ad_network, data.DisplayingAssetInfo.AdsNetwork));
        }

        #endregion Rewarded Ads

        #region Ads Event

        private void OnAdsPaid(OnAdsPaidData data)
        {
            // The impression sends the network name, the placement, and the raw MaxAdInfo.Revenue
            // under af_currency, with no conversion.
            AppsFlyerHelper.LogEvent(AFEventKeys.Ad_Impression, new EventParam()
                    .Add(AFParameterKeys.ad_network, data.MaxAdInfo.NetworkName)
                    .Add(AFParameterKeys.placement, data.MaxAdInfo.Placement)
                    .Add(AFParameterKeys.af_currency, data.MaxAdInfo.Revenue)
            );
        }
        #endregion
    }
}
