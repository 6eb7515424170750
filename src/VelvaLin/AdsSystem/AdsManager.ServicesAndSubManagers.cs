using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public partial class AdsManager : MonoBehaviour
    {
        [SerializeField]
        protected List<AdsService> listAdsService;

        [SerializeField]
        [Min(0f)]
        protected float adsCheckingInterval;

        private static WaitToken wtWaitHasInstance;
        private static WaitToken wtWaitInitialized;

        public static readonly AdsManagerEvents Events = new AdsManagerEvents();

        [SerializeField]
        [Header("Appodeal")]
        protected BannerAdsManager banner;

        [SerializeField]
        protected InterstitialAdsManager interstitial;

        [SerializeField]
        protected RewardedAdsManager rewarded;

        [SerializeField]
        protected AppOpenAdsManager appOpen;

        [SerializeField]
        protected NativeAdsManager native;

        [SerializeField]
        protected MRecAdsManager mRec;

        public static AdsManager Instance { get; protected set; }

        public static bool IsInitialized { get; protected set; }

        public static List<AdsService> ListAdsService
        {
            get
            {
                return AdsManager.Instance.listAdsService;
            }
        }

        public static float CurrentRealTime
        {
            get
            {
                return UnityEngine.Time.realtimeSinceStartup;
            }
        }

        private static List<SubAdsManager> GetAllSubAdsManager()
        {
            List<SubAdsManager> list;
            list = new List<SubAdsManager>();
            if (Instance.banner != null)
            {
                list.Add(Instance.banner);
            }
            if (Instance.interstitial != null)
            {
                list.Add(Instance.interstitial);
            }
            if (Instance.rewarded != null)
            {
                list.Add(Instance.rewarded);
            }
            if (Instance.appOpen != null)
            {
                list.Add(Instance.appOpen);
            }
            if (Instance.native != null)
            {
                list.Add(Instance.native);
            }
            if (Instance.mRec != null)
            {
                list.Add(Instance.mRec);
            }
            return list;
        }

        private void InitAllSubAdsManager()
        {
            foreach (SubAdsManager subAdsManager in AdsManager.GetAllSubAdsManager())
            {
                subAdsManager.AdsManager = this;
            }
        }

        public static void LoadAllAdsNotReady()
        {
            foreach (SubAdsManager current in AdsManager.GetAllSubAdsManager())
            {
                current.LoadAllPlacementNotReady();
            }
        }

        public static bool IsShowingAnyFullScreenAds()
        {
            bool result;
            result = (AdsManager.Interstitial.IsShowing || AdsManager.Rewarded.IsShowing || AdsManager.AppOpen.IsShowing);
            return result;
        }

        public static AdsService GetAdsService(string serviceId)
        {
            AdsService adsServiceFound = AdsManager.ListAdsService.FirstOrDefault((AdsService adsService) => adsService.ServiceId == serviceId && adsService.Initialized);
            return adsServiceFound;
        }

        public static T GetAdsService<T>(string serviceId) where T : AdsService
        {
            AdsService adsServiceFound = AdsManager.ListAdsService.FirstOrDefault((AdsService adsService) => adsService.ServiceId == serviceId && adsService.GetType() == typeof(T) && adsService.Initialized);
            return (T)adsServiceFound;
        }

        public static T GetAdsService<T>() where T : AdsService
        {
            return AdsManager.GetAdsService<T>("");
        }

        public static void OnHasInstance(System.Action callBack)
        {
            AdsManager.WaitHasInstance().RunOnComplete(delegate (WaitToken wt)
            {
                callBack();
            });
        }

        public static BannerAdsManager Banner
        {
            get
            {
                AdsManager instance;
                instance = AdsManager.Instance;
                return (instance.banner);
            }
        }

        public static InterstitialAdsManager Interstitial
        {
            get
            {
                AdsManager instance;
                instance = AdsManager.Instance;
                return (instance.interstitial);
            }
        }

        public static RewardedAdsManager Rewarded
        {
            get
            {
                AdsManager instance;
                instance = AdsManager.Instance;
                return (instance.rewarded);
            }
        }

        public static AppOpenAdsManager AppOpen
        {
            get
            {
                AdsManager instance;
                instance = AdsManager.Instance;
                return (instance.appOpen);
            }
        }

        public static NativeAdsManager Native
        {
            get
            {
                AdsManager instance;
                instance = AdsManager.Instance;
                return (instance.native);
            }
        }

        public static MRecAdsManager MRec
        {
            get
            {
                AdsManager instance;
                instance = AdsManager.Instance;
                return (instance.mRec);
            }
        }
    }
}
