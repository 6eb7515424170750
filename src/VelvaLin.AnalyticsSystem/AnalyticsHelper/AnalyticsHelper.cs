/*
 * Holds FetchResult, the three states of a remote config fetch as RemoteConfigApi reports them.
 */
namespace VelvaLin.AnalyticsSystem.AnalyticsHelper
{
    public static class AnalyticsHelper
    {
        public enum FetchResult
        {
            FetchResult_Pending,
            FetchResult_Success,
            FetchResult_Failure,
        }
    }
}
