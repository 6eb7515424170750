/*
 * Connects the AppLovin MAX SDK to the ad service: it exposes five serialized format services,
 * starts the SDK with the serialized key on request, and forwards revenue-paid callbacks from all
 * five MAX formats to AdsManager. InitializeFromExternal runs the setup once. It creates a shared
 * token, subscribes a one-shot handler, then sets the key and calls InitializeSdk. When MAX
 * reports back, the handler sets done, registers the revenue callbacks, runs the caller's callback
 * and sets results on both the external token and the base initialize token. OnDestroy removes the
 * revenue handlers.
 */
namespace VelvaLin.AdsSystem.AdsServices.AppLovin
{
    using System;
    using System.Runtime.InteropServices;
    using UnityEngine;

    /// <summary>
    /// The <see cref="AdsService"/> for AppLovin sdk
    /// </summary>
    public class AppLovinAdsService : AdsService
    {
        /// <summary>
        /// Passed to MaxSdk.SetSdkKey just before InitializeSdk; it is set in the inspector.
        /// </summary>
        [SerializeField] private string sdkKey;

        [Header("Predefine")]
        [SerializeField] private AppLovinBannerAdsService        banner;
        [SerializeField] private AppLovinInterstitialAdsService  interstitial;
        [SerializeField] private AppLovinRewardedAdsService      rewarded;
        [SerializeField] private AppLovinAppOpenAdsService       appOpen;
        [SerializeField] private AppLovinMRecAdsService          mRec;

        /// <summary>
        /// Non-null once InitializeFromExternal has run, and its presence is what makes later calls
        /// return the same token instead of initializing again.
        /// </summary>
        private WaitToken<MaxSdkBase.SdkConfiguration> initializeExternalWt;
        /// <summary>
        /// Created lazily by whichever caller reaches ExecuteInitialize first, so the base
        /// initialize path and the SDK callback share one token.
        /// </summary>
        private WaitToken<bool>                        initializeWt;

        public override string ServiceId => "MAX";

        /// <summary>Whether the SDK has initialised.</summary>
        public bool done { get; private set; }

        /// <inheritdoc cref="AdsService.Banner"/>
        public override BannerAdsService Banner => banner;

        /// <inheritdoc cref="AdsService.Interstitial"/>
        public override InterstitialAdsService Interstitial => interstitial;

        /// <inheritdoc cref="AdsService.Rewarded"/>
        public override RewardedAdsService Rewarded => rewarded;

        /// <inheritdoc cref="AdsService.AppOpen"/>
        public override AppOpenAdsService AppOpen => appOpen;

        /// <inheritdoc cref="AdsService.MRec"/>
        public override MRecAdsService MRec => mRec;

        #region Method

        /// <summary>The SDK initialises once the game allows it (after the player's consent): the service waits for it.</summary>
        public void AllowCallInitSDK()
        {
            // The returned token is discarded; callers that need the configuration call
            // InitializeFromExternal directly.
            InitializeFromExternal();
        }

        public WaitToken<MaxSdkBase.SdkConfiguration> InitializeFromExternal([Optional] Action<MaxSdkBase.SdkConfiguration> callBackWhenInitialized)
        {
            // Repeat calls return the first token, and a callback passed on a later call is never
            // invoked because only the first call's handler captured one.
            if (initializeExternalWt != null)
                return initializeExternalWt;

            initializeExternalWt = new WaitToken<MaxSdkBase.SdkConfiguration>();
            // The local handler captures callBackWhenInitialized and unsubscribes itself first, so
            // the completion logic runs at most once even if the event is raised again.
            void OnInitialized(MaxSdkBase.SdkConfiguration sdkConfiguration)
            {
                MaxSdkCallbacks.OnSdkInitializedEvent -= OnInitialized;
                OnSdkInitializedEvent(sdkConfiguration, callBackWhenInitialized);
            }
            // Subscribing before the key and init calls means the handler is already attached
            // whenever the SDK raises the event.
            MaxSdkCallbacks.OnSdkInitializedEvent += OnInitialized;
            MaxSdk.SetSdkKey(sdkKey);
            MaxSdk.InitializeSdk();
            return initializeExternalWt;
        }

        private void OnSdkInitializedEvent(MaxSdkBase.SdkConfiguration sdkConfiguration, Action<MaxSdkBase.SdkConfiguration> callBackWhenInitialized)
        {
            // done becomes true even when initialization failed; IsSuccessfullyInitialized only
            // feeds the bool token below.
            done = true;
            // Revenue callbacks are attached only once initialization has reported, not when the
            // service is created.
            RegisterMaxSdkPaidEvent();
            callBackWhenInitialized?.Invoke(sdkConfiguration);
            initializeExternalWt.SetResult(sdkConfiguration);
            // ExecuteInitialize returns the shared token, creating it if nothing has asked for it
            // yet, and that token receives the success flag.
            ExecuteInitialize().SetResult(sdkConfiguration.IsSuccessfullyInitialized);
        }

        protected override WaitToken<bool> ExecuteInitialize()
        {
            return initializeWt ??= new WaitToken<bool>();
        }

        private void OnDestroy()
        {
            // Runs whether or not RegisterMaxSdkPaidEvent was ever reached.
            UnRegisterMaxSdkPaidEvent();
        }

        #region AdValue

        #region MaxSdk

        private void RegisterMaxSdkPaidEvent()
        {
            MaxSdkCallbacks.Interstitial.OnAdRevenuePaidEvent += OnAdRevenuePaidEvent;
            MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += OnAdRevenuePaidEvent;
            MaxSdkCallbacks.AppOpen.OnAdRevenuePaidEvent += OnAdRevenuePaidEvent;
            MaxSdkCallbacks.Banner.OnAdRevenuePaidEvent += OnAdRevenuePaidEvent;
            MaxSdkCallbacks.MRec.OnAdRevenuePaidEvent += OnAdRevenuePaidEvent;
        }

        private void UnRegisterMaxSdkPaidEvent()
        {
            MaxSdkCallbacks.Interstitial.OnAdRevenuePaidEvent -= OnAdRevenuePaidEvent;
            MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent -= OnAdRevenuePaidEvent;
            MaxSdkCallbacks.AppOpen.OnAdRevenuePaidEvent -= OnAdRevenuePaidEvent;
            MaxSdkCallbacks.Banner.OnAdRevenuePaidEvent -= OnAdRevenuePaidEvent;
            MaxSdkCallbacks.MRec.OnAdRevenuePaidEvent -= OnAdRevenuePaidEvent;
        }

        /// <summary>
        /// One handler serves all five formats. adsServiceId is "MAX", the service name is fixed to
        /// "AppLovin" and the currency is always "USD"; network, format and revenue come from the
        /// ad info.
        /// </summary>
        private void OnAdRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo impressionData)
        {
            AdsManager.NotifyAdsPaid(new OnAdsPaidData
            {
                adsServiceId = ServiceId,
                adsServiceName = "AppLovin",
                adsNetworkName = impressionData.NetworkName,
                adsUnit = adUnitId,
                adsFormat = impressionData.AdFormat,
                revenue = impressionData.Revenue,
                currency = "USD"
            });
        }
        #endregion

        #endregion

        #endregion
    }
}
