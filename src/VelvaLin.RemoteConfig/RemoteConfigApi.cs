/*
 * Maps RemoteConfigManager's fetch status onto AnalyticsHelper.FetchResult, and logs a Firebase
 * event with no parameters by name.
 */
using Firebase.Analytics;
using VelvaLin.AnalyticsSystem.AnalyticsHelper;
using VelvaLin.RemoteConfigSystem;

namespace VelvaLin.RemoteConfig
{
    /// <summary>What the boot reads of remote config: how the fetch of RemoteConfigManager went.</summary>
    public static class RemoteConfigApi
    {
        public static AnalyticsHelper.FetchResult FetchResult
        {
            get
            {
                switch (RemoteConfigManager.FetchConfigStatus)
                {
                    case FetchConfigStatus.Success: return AnalyticsHelper.FetchResult.FetchResult_Success;
                    case FetchConfigStatus.Fetching: return AnalyticsHelper.FetchResult.FetchResult_Pending;
                    // Any other status reads as Failure, so callers can't tell a fetch that never
                    // started from one that failed.
                    default: return AnalyticsHelper.FetchResult.FetchResult_Failure;
                }
            }
        }

        public static void FirebaseEvent(string eventName)
        {
            // This goes straight to Firebase and skips AnalyticsApi's consent check.
            FirebaseAnalytics.LogEvent(eventName);
        }
    }
}
