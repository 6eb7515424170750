using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    /// <summary>The one ads entry: initialises its ads services, gives each sub-manager the sub-services of its format, and reloads the ads that are not ready every adsCheckingInterval seconds.</summary>
    public partial class AdsManager
    {
        /// <summary>The seconds the *WithLoading shows wait for an ad to load.</summary>
        private const float loadingTimeLimit = 5f;

        private int countServicesInitializing;

        public static AdsManager instance => Instance;

        public static event Action<OnAdsPaidData> OnAdsPaid;

        /// <summary>The service of the last initialised network, which makes new placements.</summary>
        public AdsService ServiceBase => listAdsService.LastOrDefault(s => s.Initialized);

        /// <summary>A sub-service reaches the banner sub-manager through its AdsManager.</summary>
        public static explicit operator BannerAdsManager(AdsManager adsManager) => adsManager.banner;

        public static WaitToken WaitHasInstance() => wtWaitHasInstance ??= new WaitToken();

        protected virtual void Awake()
        {
            Instance = this;
            WaitHasInstance().Complete();
            InitAllSubAdsManager();
            foreach (AdsService adsService in listAdsService)
                InitializeService(adsService);
            StartCoroutine(ReloadAdsNotReady());
        }

        private void InitializeService(AdsService adsService)
        {
            countServicesInitializing++;
            adsService.Initialize().Done(initialized =>
            {
                if (initialized)
                {
                    AddService(banner?.adsSelector, adsService.Banner);
                    AddService(interstitial?.adsSelector, adsService.Interstitial);
                    AddService(rewarded?.adsSelector, adsService.Rewarded);
                    AddService(appOpen?.adsSelector, adsService.AppOpen);
                    AddService(native?.adsSelector, adsService.Native);
                    AddService(mRec?.adsSelector, adsService.MRec);
                }
                IsInitialized = --countServicesInitializing == 0;
            });
        }

        private static void AddService(AdsSelector adsSelector, SubAdsService subAdsService)
        {
            if (adsSelector != null && subAdsService != null)
                adsSelector.listService.Add(subAdsService);
        }

        private IEnumerator ReloadAdsNotReady()
        {
            while (true)
            {
                LoadAllAdsNotReady();
                yield return new WaitForSecondsRealtime(adsCheckingInterval);
            }
        }

        internal static void NotifyAdsPaid(OnAdsPaidData data) => OnAdsPaid?.Invoke(data);

        public void TryShowRewardedAd(Action<WaitToken<ShowRewardedResult>> onDone) => Rewarded.Show().SetOnFinishWork(onDone);

        public void ShowOpenAppsAds() => AppOpen.Show();

        public static void ShowRewardedWithLoading(WaitToken<ShowRewardedResult> waitToken) => ShowWithLoading(Rewarded, Rewarded.IsAnyReady, () => Rewarded.Show().Done(waitToken.SetResult)).StartCoroutine();

        public static void ShowInterstitialWithLoading(WaitToken<ShowInterstitialResult> waitToken) => ShowWithLoading(Interstitial, () => !Interstitial.IsEnoughConditionShow() || Interstitial.IsAnyReady(), () => Interstitial.Show().Done(waitToken.SetResult)).StartCoroutine();

        /// <summary>Shows at once when ready; else has the services load the ads not ready and shows once ready, or past loadingTimeLimit seconds, when the show ends as not ready.</summary>
        private static IEnumerator ShowWithLoading(SubAdsManager subAdsManager, Func<bool> isReady, Action show)
        {
            float timeLimit = CurrentRealTime + loadingTimeLimit;
            if (!isReady())
            {
                subAdsManager.LoadAllPlacementNotReady();
                yield return new WaitUntil(() => isReady() || CurrentRealTime > timeLimit);
            }
            show();
        }
    }
}
