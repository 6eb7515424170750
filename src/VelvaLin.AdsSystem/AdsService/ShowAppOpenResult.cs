/*
 * Pairs an outcome with a failure cause and offers a shared not-ready value.
 */
namespace VelvaLin.AdsSystem
{
    /// <summary>How an app-open ad ended.</summary>
    public struct ShowAppOpenResult
    {
        /// <summary>
        /// Only the cause is set, so result keeps ShowAdsResult's default value.
        /// </summary>
        public static readonly ShowAppOpenResult NotReady = new ShowAppOpenResult { cause = ShowAdsFailedCause.AdsIsNotReady };

        public ShowAdsResult result;
        public ShowAdsFailedCause cause;
    }
}
