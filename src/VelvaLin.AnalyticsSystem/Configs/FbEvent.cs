using System.Collections.Generic;

namespace VelvaLin.AnalyticsSystem.Configs
{
    /// <summary>AppsFlyer settings (placeholders: no real keys are kept here) and the open-app events.</summary>
    public static class FbEvent
    {
        public const string devKey = "APPSFLYER_DEV_KEY_PLACEHOLDER";
        public const string appId = "APPSFLYER_APP_ID_PLACEHOLDER";

        public const string RaiseFirebase_new_user = "new_user";
        public const string isApp_Open = "is_app_open";
        public const string isApp_OpenVerify = "is_app_open_verify";

        /// <summary>Logs the event; nothing when the name is empty (an event already raised once).</summary>
        public static void LogEvent(string eventName)
        {
            if (!string.IsNullOrEmpty(eventName))
                AnalyticsApi.instance.logEvent(eventName, null);
        }

        public static void LogEvent_WaveStart(int round)
        {
            AnalyticsApi.instance.logEvent("wave_start", new Dictionary<string, object> { { "round", round } });
        }
    }
}
