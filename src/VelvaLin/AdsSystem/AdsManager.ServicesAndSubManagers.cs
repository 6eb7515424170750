/*
 * Holds the Inspector-set ads services and format sub-managers, and exposes them through static
 * accessors that all read Instance, so they work only after Awake has set it. Awake gives each
 * present sub-manager this back reference, initialises every service and then runs a loop that
 * calls LoadAllAdsNotReady every adsCheckingInterval seconds. Lookups return only services that
 * have finished initialising, and the WaitToken lets callers defer work until an instance exists.
 */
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

        /// <summary>
        /// Seconds of real time between passes of the reload loop, so a paused timeScale does not
        /// stop reloading.
        /// </summary>
        [SerializeField]
        [Min(0f)]
        protected float adsCheckingInterval;

        private static WaitToken wtWaitHasInstance;
        private static WaitToken wtWaitInitialized;

        /// <summary>
        /// One static event hub shared by every instance.
        /// </summary>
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

        /// <summary>
        /// Becomes true when the count of services still initialising falls to zero, even if some
        /// of them failed.
        /// </summary>
        public static bool IsInitialized { get; protected set; }

        public static List<AdsService> ListAdsService
        {
            get
            {
                return AdsManager.Instance.listAdsService;
            }
        }

        /// <summary>
        /// Unaffected by timeScale; the loading shows set their limit from it, e.g. started at 12s
        /// they give up past 17s.
        /// </summary>
        public static float CurrentRealTime
        {
            get
            {
                return UnityEngine.Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Sub-managers left empty in the Inspector are skipped, so callers never see a null entry.
        /// </summary>
        private static List<SubAdsManager> GetAllSubAdsManager()
        {
            List<SubAdsManager> list = new List<SubAdsManager>();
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

        /// <summary>
        /// Run in Awake after Instance is set, since GetAllSubAdsManager reads the static Instance
        /// rather than this.
        /// </summary>
        private void InitAllSubAdsManager()
        {
            foreach (SubAdsManager subAdsManager in AdsManager.GetAllSubAdsManager())
            {
                subAdsManager.AdsManager = this;
            }
        }

        public static void LoadAllAdsNotReady()
        {
            foreach (SubAdsManager subAdsManager in AdsManager.GetAllSubAdsManager())
            {
                subAdsManager.LoadAllPlacementNotReady();
            }
        }

        public static bool IsShowingAnyFullScreenAds()
        {
            // Only interstitial, rewarded and app-open ads count as full screen; banner, native
            // and MRec are not checked.
            return AdsManager.Interstitial.IsShowing || AdsManager.Rewarded.IsShowing || AdsManager.AppOpen.IsShowing;
        }

        public static AdsService GetAdsService(string serviceId)
        {
            // Returns the first match in list order, or null while the service is not yet
            // initialised.
            return AdsManager.ListAdsService.FirstOrDefault((AdsService adsService) => adsService.ServiceId == serviceId && adsService.Initialized);
        }

        public static T GetAdsService<T>(string serviceId) where T : AdsService
        {
            // Matches the exact type T only, so a service whose type derives from T is not
            // returned.
            return (T)AdsManager.ListAdsService.FirstOrDefault((AdsService adsService) => adsService.ServiceId == serviceId && adsService.GetType() == typeof(T) && adsService.Initialized);
        }

        public static T GetAdsService<T>() where T : AdsService
        {
            return AdsManager.GetAdsService<T>("");
        }

        public static void OnHasInstance(System.Action callBack)
        {
            // The callback waits for the token that Awake completes, so it runs only once an
            // instance is set.
            AdsManager.WaitHasInstance().RunOnComplete(delegate (WaitToken wt)
            {
                callBack();
            });
        }

        public static BannerAdsManager Banner
        {
            get
            {
                return AdsManager.Instance.banner;
            }
        }

        public static InterstitialAdsManager Interstitial
        {
            get
            {
                return AdsManager.Instance.interstitial;
            }
        }

        public static RewardedAdsManager Rewarded
        {
            get
            {
                return AdsManager.Instance.rewarded;
            }
        }

        public static AppOpenAdsManager AppOpen
        {
            get
            {
                return AdsManager.Instance.appOpen;
            }
        }

        public static NativeAdsManager Native
        {
            get
            {
                return AdsManager.Instance.native;
            }
        }

        public static MRecAdsManager MRec
        {
            get
            {
                return AdsManager.Instance.mRec;
            }
        }
    }
}
