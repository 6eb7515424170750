// Stand-in for the AppLovin MAX Unity plugin (MaxSdk, MaxSdkBase, MaxSdkCallbacks; not available off a device): an ad SDK that initialises at once, has no ad to show, and says so.
using System;

public class MaxSdkBase
{
    public enum BannerPosition { BottomCenter }

    public enum AdViewPosition { BottomCenter }

    public class SdkConfiguration
    {
        public bool IsSuccessfullyInitialized;
    }

    public class AdInfo
    {
        public string AdFormat;
        public string NetworkName;
        public double Revenue;
    }
}

public class MaxSdk : MaxSdkBase
{
    private static string sdkKey;

    private static void Say(string text) => Console.Out.WriteLine($"[MAX] {text}");

    private static void NoAd(string call, string adUnitId) => Say($"{call} {adUnitId}: no ad to show");

    public static void SetSdkKey(string key) => sdkKey = key;

    /// <summary>Initialises at once: the initialised event is sent before this returns.</summary>
    public static void InitializeSdk()
    {
        Say($"initialised (sdk key '{sdkKey}')");
        // The stub raises the initialised event synchronously, always reporting success; the MAX
        // plugin raises it only once native initialisation finishes.
        MaxSdkCallbacks.SendSdkInitialized(new SdkConfiguration { IsSuccessfullyInitialized = true });
    }

    public static void ShowMediationDebugger() => Say("mediation debugger: no networks");

    /// <summary>
    /// Loading only logs here and fires no loaded or load-failed callback, whereas the MAX plugin
    /// reports each load through its callbacks.
    /// </summary>
    public static void LoadInterstitial(string adUnitId) => NoAd("LoadInterstitial", adUnitId);
    /// <summary>
    /// Always false in this stub, while the MAX plugin answers whether an interstitial has loaded
    /// for the unit.
    /// </summary>
    public static bool IsInterstitialReady(string adUnitId) => false;
    public static void ShowInterstitial(string adUnitId) => NoAd("ShowInterstitial", adUnitId);

    public static void LoadRewardedAd(string adUnitId) => NoAd("LoadRewardedAd", adUnitId);
    public static bool IsRewardedAdReady(string adUnitId) => false;
    public static void ShowRewardedAd(string adUnitId) => NoAd("ShowRewardedAd", adUnitId);

    public static void LoadAppOpenAd(string adUnitId) => NoAd("LoadAppOpenAd", adUnitId);
    public static bool IsAppOpenAdReady(string adUnitId) => false;
    public static void ShowAppOpenAd(string adUnitId) => NoAd("ShowAppOpenAd", adUnitId);

    public static void CreateBanner(string adUnitId, BannerPosition position) => NoAd("CreateBanner", adUnitId);
    public static void ShowBanner(string adUnitId) => NoAd("ShowBanner", adUnitId);
    public static void HideBanner(string adUnitId) => Say($"HideBanner {adUnitId}");

    public static void CreateMRec(string adUnitId, AdViewPosition position) => NoAd("CreateMRec", adUnitId);
    public static void ShowMRec(string adUnitId) => NoAd("ShowMRec", adUnitId);
    public static void HideMRec(string adUnitId) => Say($"HideMRec {adUnitId}");
}

/// <summary>The SDK's events; the stand-in sends only the initialised one (it loads no ad).</summary>
public static class MaxSdkCallbacks
{
    public static event Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;

    internal static void SendSdkInitialized(MaxSdkBase.SdkConfiguration configuration) => OnSdkInitializedEvent?.Invoke(configuration);

    public static class Interstitial
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;
    }

    public static class Rewarded
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;
    }

    public static class AppOpen
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;
    }

    public static class Banner
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;
    }

    public static class MRec
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;
    }
}
