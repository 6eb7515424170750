using AppsFlyerSDK;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Unity.Notifications.Android;
using UnityEngine;
using VelvaLin.AdsSystem.AdsHelper;
using VelvaLin.AdsSystem.AdsServices.AppLovin;
using VelvaLin.AnalyticsSystem;
using VelvaLin.AnalyticsSystem.AnalyticsHelper;
using VelvaLin.AnalyticsSystem.Configs;
using VelvaLin.Database;
using VelvaLin.NotificationSystem;
using VelvaLin.NotificationSystem.Configs;
using VelvaLin.NotificationSystem.NotificationHelper;
using VelvaLin.RemoteConfig;
using VelvaLin.SaveGameSystem;
using VelvaLin.Utility;
using VelvaLin.Utils;
using GoogleMobileAds.Ump.Api;
using VelvaLin.AdsSystem.AdsHelper.OpenAppAds;
using Firebase.RemoteConfig;
using Firebase.Analytics;
using System;
using GoogleMobileAds.Ump;
using VelvaLin.SceneTransitionerSystem;
using VelvaLin.AdsSystem;
using DataSystem.OpenGame;

public class BootGame : MonoBehaviour
{
    [SerializeField] private SceneTransitioner sceneTransitioner;
    [SerializeField] private AppLovinAdsService appLovinAdsService;
    [SerializeField] private List<GameObject> listGameObjectEnableAfterAskATT;
    [SerializeField] private GameObject iapManager;
    [SerializeField] private string appsflyerCustomHost;
    private Coroutine progressorRunningFakeCr;

    public static float lastRealtimeLoadFirstScene;

    void Awake()
    {
#if !UNITY_EDITOR && UNITY_ANDROID
        Input.backButtonLeavesApp = true;
#endif
        Device.dpiScale = 160f / (Screen.dpi != 0f ? Screen.dpi : 160f);
        Application.targetFrameRate = 60;
        SaveGame.Init();
        OpenGameDI.IncreaseNumberOfTimeOpenGame();
    }

    void Start()
    {
        StartCoroutine(Timeline());
    }

    IEnumerator Timeline()
    {
        yield return Init();
        yield return ShowUI();
        yield return progressorRunningFakeCr;
        yield return InitAndWaitSdk();

        StopRunProgressFake();
        LoadNextScene();
    }

    IEnumerator Init()
    {
#if !UNITY_EDITOR
        Debug.unityLogger.logEnabled = false;
#endif

        AnalyticsApi.instance.logEvent(EventConstant.time_to_load_scene, new System.Collections.Generic.Dictionary<string, object>()
        {
            { EventParameter.time, Time.realtimeSinceStartup }
        });

        if (ABTestApi.ServicesRequireInit().HasFlag(ABTestApi.Services.FIREBASE))
        {
            new FirebaseInitializer().Init();
            while (!FirebaseInitializer.initialized) yield return null;
        }

        {
            AppsFlyer.setIsDebug(false);
            AppsFlyer.initSDK(FbEvent.devKey, FbEvent.appId, null);
            AppsFlyer.startSDK();
        }

        if (!string.IsNullOrEmpty(appsflyerCustomHost))
        {
            SetCustomHostAppsflyer();
        }

        yield return new WaitForEndOfFrame();

        appLovinAdsService.AllowCallInitSDK();

        InitUserData();

        RunProgressFake();
    }

    IEnumerator ShowUI()
    {
        FaderScreenManager.instance.FadeOut();
        while (FaderScreenManager.instance.processingFade) yield return null;
    }

    private void SetCustomHostAppsflyer()
    {
        AppsFlyer.setHost("", appsflyerCustomHost);
    }

    IEnumerator AskATT()
    {
        bool reqAtt;
        OpenAppAds.instance.DisableAllScriptsInScene();
#if UNITY_IOS
        reqAtt = false;
#else
        reqAtt = true;
#endif

        if (reqAtt)
        {
            ConsentInformation.Update(new ConsentDebugSettings()
            {
                DebugGeography = DebugGeography.EEA,
                TestDeviceHashedIds = new List<string>()
                {
                    "TEST_DEVICE_HASHED_ID_1",
                    "TEST_DEVICE_HASHED_ID_2"
                }
            },
            (FormError lastRequestConsentInfoUpdateError) =>
            {
                if (lastRequestConsentInfoUpdateError != null)
                {
                    Debug.LogError(CConstants.TAG + "RequestConsentInfoUpdate " + lastRequestConsentInfoUpdateError.ErrorCode + ": " + lastRequestConsentInfoUpdateError.Message);
                    AnalyticsApi.instance.logError("RequestConsentInfoUpdate " + lastRequestConsentInfoUpdateError.ErrorCode + ": " + lastRequestConsentInfoUpdateError.Message);
                    AnalyticsApi.instance.SetConsent(false);
                    return;
                }

                var formStatus = ConsentInformation.ConsentStatus;
                Debug.Log(CConstants.TAG + "Consent form status: " + formStatus);
                if (formStatus == ConsentStatus.Unknown || formStatus == ConsentStatus.Required)
                {
                    ConsentForm.Load((ConsentForm consentForm, FormError lastShowConsentInfoOverlayError) =>
                    {
                        if (lastShowConsentInfoOverlayError != null)
                        {
                            Debug.LogError(CConstants.TAG + "Consent Form Load " + lastShowConsentInfoOverlayError.ErrorCode + ": " + lastShowConsentInfoOverlayError.Message);
                            AnalyticsApi.instance.logError("Consent Form Load " + lastShowConsentInfoOverlayError.ErrorCode + ": " + lastShowConsentInfoOverlayError.Message);
                            AnalyticsApi.instance.SetConsent(false);
                            return;
                        }

                        if (consentForm == null)
                        {
                            AnalyticsApi.instance.SetConsent(false);
                            return;
                        }

                        OpenAppAds.instance.CrossSceneManagerScriptEnableInScene();

                        consentForm.Show((FormError lastLoadConsentInfoOverlayError) =>
                        {
                            if (lastLoadConsentInfoOverlayError != null)
                            {
                                Debug.LogError($"{CConstants.TAG} Consent Form Show {lastLoadConsentInfoOverlayError.ErrorCode}: {lastLoadConsentInfoOverlayError.Message}");
                                AnalyticsApi.instance.logError($"Consent Form Show {lastLoadConsentInfoOverlayError.ErrorCode}: {lastLoadConsentInfoOverlayError.Message}");
                                AnalyticsApi.instance.SetConsent(false);
                            }

                            OpenAppAds.instance.CrossSceneManagerScriptDisableInScene();
                        });
                    });
                }
            });

            while (!ConsentInformation.CanRequestAds())
            {
                yield return null;
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            AnalyticsApi.instance.SetConsent(true);
        }

        if (ABTestApi.GetCached(ABTestApi.Keys.AdsOpenAppAds) == "true")
            AdsManager.instance.ShowOpenAppsAds();

        OpenAppAds.instance.EnableAllScriptsInScene();
    }

    void RunProgressFake()
    {
        progressorRunningFakeCr = StartCoroutine(ActiveListObjectAfterAskATT());
    }

    IEnumerator ActiveListObjectAfterAskATT()
    {
        var listRectTransform = new List<RectTransform>();
        var listScaleDefault = new List<Vector3>();
        listGameObjectEnableAfterAskATT.ForEach(x =>
        {
            x.SetActive(true);
            var rT = x.GetComponent<RectTransform>();
            listRectTransform.Add(rT);
            listScaleDefault.Add(rT.localScale);
            rT.localScale = Vector3.zero;
        });

        yield return new WaitForEndOfFrame();

        var startTime = Time.realtimeSinceStartup;
        var delayProgress = 3f;
        var endAnimTime = startTime + delayProgress;
        while (Time.realtimeSinceStartup <= endAnimTime)
        {
            for (int i = 0; i < listRectTransform.Count; ++i)
            {
                var f = Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / delayProgress);
                listRectTransform[i].localScale = Vector3.LerpUnclamped(Vector3.zero, listScaleDefault[i], DOVirtual.EasedValue(0, 1, f, Ease.OutBack, 0.2f));
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator InitAndWaitSdk()
    {
        do { yield return null; } while (!appLovinAdsService.done);
    }

    void InitUserData()
    {
        if (RemoteConfigApi.FetchResult != AnalyticsHelper.FetchResult.FetchResult_Success)
        {
            Debug.LogError(CConstants.TAG + "RemoteConfigApi FetchResult " + RemoteConfigApi.FetchResult);
            AnalyticsApi.instance.logError($"RemoteConfigApi FetchResult {RemoteConfigApi.FetchResult}");
        }
    }

    void EnableIAPManager()
    {
        if (iapManager)
        {
            iapManager.SetActive(true);
        }
    }

    void SomeAnalytics()
    {
        Action<string> AddUserPropertyData = x =>
        {
            SaveGameApi.Load(out UserPropertyData lastData, x);
            if (lastData == null)
            {
                UserPropertyData data = new UserPropertyData();
                data.nameKey = x;
                data.valueNumber = SaveGameApi.HasKey(data.nameKey) ? 1 : 0;
                SaveGameApi.Save(data, data.nameKey);
                SaveGameApi.Flush();
                Debug.Log(CConstants.TAG + data.nameKey + " " + data.valueNumber);
                AnalyticsApi.instance.AddUserPropertyData(data);
            }
            else
            {
                Debug.Log(CConstants.TAG + lastData.nameKey + " " + lastData.valueNumber);
                AnalyticsApi.instance.AddUserPropertyData(lastData);
            }
        };
        AddUserPropertyData(SaveKeys.completed_a_few_first_levels);

        StartCoroutine(LogOpenAppEvents());

        AsyncInit.instance.WaitFor<object>(() => DataManager.instance,
        new DataManager.InitData(() => EnableIAPManager(), 30f));

        if (InitGameConfig.instance.gameConfig.sessionContinueMatchHistory)
        {
            var historyMatchStack = HistoryMatchStack.instance;
        }
    }

    void StopRunProgressFake()
    {
        if (progressorRunningFakeCr != null)
        {
            StopCoroutine(progressorRunningFakeCr);
        }
    }

    void LoadNextScene()
    {
        Debug.Log($"{Time.time} BootGame");

        sceneTransitioner.LoadScene(CConstants.loadFirstScene);
    }

    IEnumerator LogOpenAppEvents()
    {
        while (AppsFlyer.getAppsFlyerId() == null) yield return null;

        VelvaLin.RemoteConfig.RemoteConfigApi.FirebaseEvent(Firebase.Analytics.FirebaseAnalytics.EventAppOpen);

        FirebaseAnalytics.SetUserId(AppsFlyer.getAppsFlyerId());

        FbEvent.LogEvent(FirebaseInvokeOnce.instance.RaiseEventFirebase(FbEvent.RaiseFirebase_new_user));
        FbEvent.LogEvent(FirebaseInvokeOnce.instance.RaiseEventFirebaseV3(FbEvent.isApp_Open));
        FbEvent.LogEvent(FirebaseInvokeOnce.instance.RaiseEventFirebaseV6(FbEvent.isApp_OpenVerify));

        SaveGameApi.Load(out int round, SaveKeys.round_start_count, 0);
        FbEvent.LogEvent_WaveStart(round);
    }

    private void RequestPermission_Notification()
    {
#if UNITY_ANDROID

        if (!CheckPermissions.HasUserAuthorizedPermission(UserAuthorization.Notifications))
        {
            StartCoroutine(waitAndShowPermissionRequest());

            IEnumerator waitAndShowPermissionRequest()
            {
                yield return null;
                CheckPermissions.AskForPermission(UserAuthorization.Notifications);
            }
        }

        var androidChannel = new AndroidNotificationChannel()
        {
            Id = "default_channel_id",
            Name = "Default Channel",
            Importance = Importance.Default,
            Description = "Generic notifications",
            LockScreenVisibility = LockScreenVisibility.Public,
        };

        AndroidNotificationCenter.RegisterNotificationChannel(androidChannel);

#elif UNITY_IOS

        NotificationApi.instance.Init();
        NotificationApi.instance.RequestPermissionAccess();
        NotificationApi.instance.Cancel_Save();

#endif
    }

    private void ScheduleNotifications()
    {
        ScheduleNotificationPlayGameRepeat(
            NotificationId.NotificationId_PlayGame_24_01.id,
            NotificationId.NotificationId_PlayGame_24_01.title,
            NotificationId.NotificationId_PlayGame_24_01.body,
            24);

        ScheduleNotificationPlayGameRepeat(
            NotificationId.NotificationId_PlayGame_48_01.id,
            NotificationId.NotificationId_PlayGame_48_01.title,
            NotificationId.NotificationId_PlayGame_48_01.body,
            48);

        ScheduleNotificationPlayGameRepeat(
            NotificationId.NotificationId_PlayGame_72_01.id,
            NotificationId.NotificationId_PlayGame_72_01.title,
            NotificationId.NotificationId_PlayGame_72_01.body,
            72);
    }

    void ScheduleNotificationPlayGameRepeat(string id, string title, string body, int fireHour)
    {
        NotificationApi.instance.ScheduleNotification(new NotificationApi.NotificationInfo(
            id,
            title,
            body,
            DateTime.Now.AddHours(fireHour),
            true,
            0L,
            new TimeSpan(0, 0, 1, 0),
            NotificationIconName.notification_icon,
            NotificationIconName.notification_large_icon,
            true
            ));
    }
}
