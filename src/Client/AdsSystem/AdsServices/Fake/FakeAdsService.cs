/*
 * Simulates an ad network so the ads system can run without a real provider. The sub-services
 * assigned in the inspector call back into this object to load, check, consume and show ads.
 * Initialization finds the fake UIs among this object's children (inactive ones included) and
 * publishes this object as the static instance. A load is a timed wait that adds the placement to
 * a set shared by all sub-services and notifies the ads manager. Full-screen ads resolve a token
 * either through the fake UI's buttons or at once in silent mode.
 */
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AdsSystem.AdsAgents.Fake;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    public class FakeAdsService : AdsService
    {
        public const string id = "fake";

        public override string ServiceId => id;

        /// <summary>The fake service the ads manager initialised last.</summary>
        public static FakeAdsService instance { get; private set; }

        [Header("Basic")]
        [SerializeField]
        private FakeAdsActiveMode activeMode;
        public FakeAdsActiveMode ActiveMode
        {
            get => this.activeMode;
            set => this.activeMode = value;
        }

        [Tooltip("Simulate on app open showing Ads.")]
        [SerializeField]
        private FakeAdsShowMode showMode;
        public FakeAdsShowMode ShowMode
        {
            get => this.showMode;
            set => this.showMode = value;
        }

        [SerializeField]
        public float delayShowAds = 2.0f;
        [SerializeField]
        public float delayShowBanner = 1.0f;
        [SerializeField]
        public float delayShowNative = 1.0f;

        [Header("Ads Services")]
        [SerializeField]
        protected FakeBannerAdsService banner;
        /// <summary>
        /// Each ad-type property returns the inspector-assigned sub-service as is, so an unassigned
        /// slot yields null.
        /// </summary>
        public override BannerAdsService Banner => this.banner;

        [SerializeField]
        protected FakeInterstitialAdsService interstitial;
        public override InterstitialAdsService Interstitial => this.interstitial;

        [SerializeField]
        protected FakeRewardedAdsService rewarded;
        public override RewardedAdsService Rewarded => this.rewarded;

        [SerializeField]
        protected FakeAppOpenAdsService appOpen;
        public override AppOpenAdsService AppOpen => this.appOpen;

        [SerializeField]
        protected FakeNativeAdsService native;
        public override NativeAdsService Native => this.native;

        [SerializeField]
        protected FakeMRecAdsService mRec;
        public override MRecAdsService MRec => this.mRec;

        private FakeAdsFullScreenUI fakeAdsFullScreenUI;
        public FakeAdsFullScreenUI FakeAdsFullScreenUI { get => this.fakeAdsFullScreenUI; }

        private FakeAdsBannerUI fakeAdsBannerUI;
        public FakeAdsBannerUI FakeAdsBannerUI { get => this.fakeAdsBannerUI; }

        private FakeAdsAppOpenUI fakeAdsAppOpenUI;
        public FakeAdsAppOpenUI FakeAdsAppOpenUI { get => this.fakeAdsAppOpenUI; }

        /// <summary>
        /// Placements whose fake load has finished and that have not been consumed yet; one set
        /// serves every sub-service, keyed by the placement object.
        /// </summary>
        private readonly HashSet<AdsPlacement> loadedPlacements = new HashSet<AdsPlacement>();

        /// <summary>Active when on, or in the editor when only on editor; the fake UIs are the ones under this object.</summary>
        protected override WaitToken<bool> ExecuteInitialize ( )
        {
            this.fakeAdsFullScreenUI = this.GetComponentInChildren<FakeAdsFullScreenUI>(true);
            this.fakeAdsBannerUI = this.GetComponentInChildren<FakeAdsBannerUI>(true);
            this.fakeAdsAppOpenUI = this.GetComponentInChildren<FakeAdsAppOpenUI>(true);
            // The instance is set even when the service is inactive, so it can point at a service
            // that reports nothing loaded.
            instance = this;
            // The result is the active state at this moment, e.g. OnlyOnEditor in a device build
            // completes with false.
            return new WaitToken<bool>(this.IsActive);
        }

        /// <summary>On, or only on editor in the editor: an inactive fake service has no ad ready.</summary>
        public bool IsActive => this.activeMode == FakeAdsActiveMode.On || ( this.activeMode == FakeAdsActiveMode.OnlyOnEditor && Application.isEditor );

        public bool IsReady ( ) => this.Initialized;

        /// <summary>
        /// When inactive, this reports false even for placements already in the set.
        /// </summary>
        internal bool IsLoaded ( SubAdsService service, string placementName ) => this.IsActive && this.loadedPlacements.Contains(service.GetPlacement(placementName));

        /// <summary>A fake ad loads for the delay, then is ready until shown.</summary>
        internal void Load ( SubAdsService service, string placementName, float delay )
        {
            AdsPlacement placement = service.GetPlacement(placementName);
            // An unknown placement, one already in the set, or one for which the sub-service's
            // IsLoad is true returns at once without starting another wait.
            if ( placement == null || this.loadedPlacements.Contains(placement) || service.IsLoad(placementName) )
            {
                return;
            }

            // The loading flag is cleared before the placement is added and the manager notified,
            // so listeners see it loaded and no longer loading; with a delay of 2.0 this all
            // happens when the wait ends.
            service.SetLoading(placementName, true);
            HelperCoroutine.Wait(delay, () =>
            {
                service.SetLoading(placementName, false);
                this.loadedPlacements.Add(placement);
                VelvaLin.AdsSystem.AdsManager.NotifyLoaded(service, placementName);
            });
        }

        /// <summary>
        /// Removing frees the placement for the next Load; removing one not in the set changes
        /// nothing.
        /// </summary>
        internal void Consume ( SubAdsService service, string placementName ) => this.loadedPlacements.Remove(service.GetPlacement(placementName));

        /// <summary>Shows the fake full-screen ad: its Finish, Skip and Fail buttons complete the token; in silent mode it completes as finished at once, with no UI.</summary>
        internal WaitToken<T> ShowFullScreen<T> ( string title, T finished, T skipped, T failed )
        {
            WaitToken<T> waitToken = new WaitToken<T>();
            if ( this.showMode == FakeAdsShowMode.Silent )
            {
                // Silent mode completes the token before returning it.
                waitToken.SetResult(finished);
                return waitToken;
            }

            // The callbacks are replaced on every call, so the UI's buttons resolve only the most
            // recent token; this needs ExecuteInitialize to have found a full-screen UI.
            this.fakeAdsFullScreenUI.finish = () => waitToken.SetResult(finished);
            this.fakeAdsFullScreenUI.skip = () => waitToken.SetResult(skipped);
            this.fakeAdsFullScreenUI.fail = () => waitToken.SetResult(failed);
            this.fakeAdsFullScreenUI.Open(title);
            return waitToken;
        }

        /// <summary>
        /// False before initialization or when no banner UI exists under this object.
        /// </summary>
        public bool HasFakeAdsBannerUiInstance => this.fakeAdsBannerUI != null;
    }
}
