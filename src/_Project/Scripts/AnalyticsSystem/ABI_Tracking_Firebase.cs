/*
 * Logs AdsManager's ad events to Firebase Analytics through FirebaseHelper. It covers interstitial
 * try, load, load failure, show and show failure; rewarded try, load failure, show, show failure
 * and earned reward; and paid impressions. Start subscribes each handler once. Most handlers send
 * only the ad network of the asset involved, and the try events add the current scene name. Paid
 * impressions are also sent to AppsFlyer from here, with revenue given in USD.
 */
using Firebase.Analytics;

namespace AnalyticsSystem
{
    using UnityEngine;
    using VelvaLin.AdsSystem;
    using VelvaLin.GameLogicSystem;

    public class ABI_Tracking_Firebase : MonoBehaviour
    {
        private void Start()
        {
            InitEventUntilDestroy();
        }

        /// <summary>
        /// Registers eleven handlers; a second call would add duplicate subscriptions and log every
        /// event twice.
        /// </summary>
        private void InitEventUntilDestroy()
        {
            AdsManager.OnAfterValidateInterstitial += Interstitial_OnAfterValidate;
            AdsManager.OnInterstitialLoaded += Interstitial_OnLoaded;
            AdsManager.OnInterstitialLoadFailed += Interstitial_OnLoadFailed;
            AdsManager.OnInterstitialDisplayed += Interstitial_OnDisplayed;
            AdsManager.OnInterstitialDisplayFailed += Interstitial_OnDisplayFailed;

            AdsManager.OnAfterValidateRewarded += Rewarded_OnAfterValidate;
            AdsManager.OnRewardedLoadFailed += Rewarded_OnLoadFailed;
            AdsManager.OnRewardedDisplayed += Rewarded_OnDisplayed;
            AdsManager.OnRewardedDisplayFailed += Rewarded_OnDisplayFailed;
            AdsManager.OnEarnedReward += Rewarded_OnEarnedReward;

            AdsManager.OnAdsPaid += OnAdsPaid;
        }

        #region Interstitial Ads

        private void Interstitial_OnAfterValidate(OnAfterValidateInterstitialData data)
        {
            // The scene name is read from GameManager.sceneSystem when the handler runs.
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Interstitial_Try, new EventParam().Add(FBParameterKeys.ad_network, data.LoadingAssetInfo.AdsNetwork).Add(FBParameterKeys.scene_name, GameManager.sceneSystem.CurrentSceneName));
        }

        private void Interstitial_OnLoaded(OnInterstitialLoadedData data)
        {
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Interstitial_Load, new EventParam().Add(FBParameterKeys.ad_network, data.LoadedAssetInfo.AdsNetwork));
        }

        private void Interstitial_OnLoadFailed(OnInterstitialLoadFailedData data)
        {
            // Failure events take the network from FailedAssetInfo, the asset that failed to load
            // or display.
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Interstitial_Load_Failed, new EventParam().Add(FBParameterKeys.ad_network, data.FailedAssetInfo.AdsNetwork));
        }

        private void Interstitial_OnDisplayed(OnInterstitialDisplayedData data)
        {
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Interstitial_Show, new EventParam().Add(FBParameterKeys.ad_network, data.DisplayingAssetInfo.AdsNetwork));
        }

        private void Interstitial_OnDisplayFailed(OnInterstitialDisplayFailedData data)
        {
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Interstitial_Show_Failed, new EventParam().Add(FBParameterKeys.ad_network, data.FailedAssetInfo.AdsNetwork));
        }

        #endregion Interstitial Ads

        #region Rewarded Ads

        private void Rewarded_OnAfterValidate(OnAfterValidateRewardedData data)
        {
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Rewarded_Try, new EventParam().Add(FBParameterKeys.ad_network, data.LoadingAssetInfo.AdsNetwork).Add(FBParameterKeys.scene_name, GameManager.sceneSystem.CurrentSceneName));
        }

        private void Rewarded_OnLoadFailed(OnRewardedLoadFailedData data)
        {
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Rewarded_Load_Failed, new EventParam().Add(FBParameterKeys.ad_network, data.FailedAssetInfo.AdsNetwork));
        }

        private void Rewarded_OnDisplayed(OnRewardedDisplayedData data)
        {
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Rewarded_Show, new EventParam().Add(FBParameterKeys.ad_network, data.DisplayingAssetInfo.AdsNetwork));
        }

        private void Rewarded_OnDisplayFailed(OnRewardedDisplayFailedData data)
        {
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Rewarded_Show_Failed, new EventParam().Add(FBParameterKeys.ad_network, data.FailedAssetInfo.AdsNetwork));
        }

        private void Rewarded_OnEarnedReward(OnEarnedRewardData data)
        {
            // The earned-reward event takes the network from DisplayingAssetInfo, the same asset
            // info that the show event uses.
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Rewarded_Earn_Reward, new EventParam().Add(FBParameterKeys.ad_network, data.DisplayingAssetInfo.AdsNetwork));
        }

        #endregion Rewarded Ads

        #region Ads Event
        /// <summary>
        /// Both the Firebase and AppsFlyer calls use the same event key and the same first five
        /// MaxAdInfo fields; only the sixth parameter differs.
        /// </summary>
        private void OnAdsPaid(OnAdsPaidData data)
        {
            FirebaseHelper.LogEvent(FBEventKeys.Ads.Ad_Impression
                    , new EventParam()
                            .Add(FBParameterKeys.Ads.source, data.MaxAdInfo.Source)
                            .Add(FBParameterKeys.Ads.ad_network, data.MaxAdInfo.NetworkName)
                            .Add(FBParameterKeys.Ads.ad_unit_id, data.MaxAdInfo.AdUnitId)
                            .Add(FBParameterKeys.Ads.ad_format, data.MaxAdInfo.AdFormat)
                            .Add(FBParameterKeys.Ads.ad_revenue, data.MaxAdInfo.Revenue)
                            .Add(FBParameterKeys.Ads.currency, data.MaxAdInfo.CurrencyCode));

            // For AppsFlyer the sixth parameter, af_currency, carries a USD amount. Revenue is
            // passed as-is when CurrencyCode is "USD"; otherwise it is cast to float and passed
            // with the code to ConvertCurrencyCodeToUSD.
            AppsFlyerHelper.LogEvent(FBEventKeys.Ads.Ad_Impression
                    , new EventParam()
                        .Add(FBParameterKeys.Ads.source, data.MaxAdInfo.Source)
                        .Add(FBParameterKeys.Ads.ad_network, data.MaxAdInfo.NetworkName)
                        .Add(FBParameterKeys.Ads.ad_unit_id, data.MaxAdInfo.AdUnitId)
                        .Add(FBParameterKeys.Ads.ad_format, data.MaxAdInfo.AdFormat)
                        .Add(FBParameterKeys.Ads.ad_revenue, data.MaxAdInfo.Revenue)
                        .Add(FBParameterKeys.Ads.af_currency, data.MaxAdInfo.CurrencyCode == "USD"? data.MaxAdInfo.Revenue : GameLogicHelper.ConvertCurrencyCodeToUSD((float)data.MaxAdInfo.Revenue, data.MaxAdInfo.CurrencyCode)));
        }

        #endregion
    }
}
