using System;
using Firebase.RemoteConfig;

namespace VelvaLin.AnalyticsSystem
{
    /// <summary>A/B tests: their values come from remote config, so they need Firebase.</summary>
    public static class ABTestApi
    {
        [Flags]
        public enum Services
        {
            NONE = 0,
            FIREBASE = 1 << 0,
        }

        public static class Keys
        {
            public const string AdsOpenAppAds = "ads_open_app_ads";
        }

        public static Services ServicesRequireInit()
        {
            return Services.FIREBASE;
        }

        /// <summary>The value last activated from remote config ("" when none).</summary>
        public static string GetCached(string key)
        {
            return FirebaseRemoteConfig.DefaultInstance.GetValue(key).StringValue;
        }
    }
}
