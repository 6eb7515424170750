namespace VelvaLin.AdsSystem.AdsServices.AppLovin
{
    using System;
    using System.Runtime.InteropServices;
    using UnityEngine;
    using UnityEngine.Scripting;

    /// <summary>
    /// The <see cref="AdsService"/> for AppLovin sdk
    /// </summary>
    public class AppLovinAdsService : AdsService
    {
        [SerializeField] private string sdkKey;

        [Header("Predefine")]
        [SerializeField] private AppLovinBannerAdsService        banner;
        [SerializeField] private AppLovinInterstitialAdsService  interstitial;
        [SerializeField] private AppLovinRewardedAdsService      rewarded;
        [SerializeField] private AppLovinAppOpenAdsService       appOpen;
        [SerializeField] private AppLovinMRecAdsService          mRec;

        private WaitToken<MaxSdkBase.SdkConfiguration> initializeExternalWt;
        private WaitToken<bool>                        initializeWt;

        /// <inheritdoc cref="AdsService.Banner"/>
        public override BannerAdsService Banner => default;

        /// <inheritdoc cref="AdsService.Interstitial"/>
        public override InterstitialAdsService Interstitial => default;

        /// <inheritdoc cref="AdsService.Rewarded"/>
        public override RewardedAdsService Rewarded => default;

        /// <inheritdoc cref="AdsService.AppOpen"/>
        public override AppOpenAdsService AppOpen => default;

        /// <inheritdoc cref="AdsService.MRec"/>
        public override MRecAdsService MRec => default;

        #region Method

        public WaitToken<MaxSdkBase.SdkConfiguration> InitializeFromExternal([Optional] Action<MaxSdkBase.SdkConfiguration> callBackWhenInitialized)
        {
            return default;
        }

        private void OnSdkInitializedEvent(MaxSdkBase.SdkConfiguration sdkConfiguration, Action<MaxSdkBase.SdkConfiguration> callBackWhenInitialized)
        {
        }

        protected override WaitToken<bool> ExecuteInitialize()
        {
            return default;
        }

        #region AdValue

        #region MaxSdk

        private void RegisterMaxSdkPaidEvent()
        {
        }

        private void UnRegisterMaxSdkPaidEvent()
        {
        }

        private void OnAdRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo impressionData)
        {
        }
        #endregion

        #endregion

        #endregion
    }
}
