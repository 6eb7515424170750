using UnityEngine;
using VelvaLin.AdsSystem.AdsAgents.Fake;
using VelvaLin.AdsSystem.AdsServices.Fake.UIs;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    public class FakeAdsService : AdsService
    {
        public const string id = "fake";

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

        protected override WaitToken<bool> ExecuteInitialize ( )
        {
            return null;
        }

        public bool IsReady ( ) => false;

        public bool HasFakeAdsBannerUiInstance => this.fakeAdsBannerUI != null;
    }
}
