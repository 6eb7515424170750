/*
 * Carries an outcome, a failure cause, the placement used and an optional message, and has a
 * shortcut for building failures.
 */
namespace VelvaLin.AdsSystem
{
    /// <summary>How an MRec show ended, with the placement it used.</summary>
    public class ShowMRecResult
    {
        public ShowAdsResult Result;
        public ShowAdsFailedCause Cause;
        public AdsPlacement UsingPlacement;
        public string Message;

        public ShowMRecResult(ShowAdsResult result, ShowAdsFailedCause cause, AdsPlacement usingPlacement = null, string message = null)
        {
            Result = result;
            Cause = cause;
            UsingPlacement = usingPlacement;
            Message = message;
        }

        /// <summary>
        /// Builds a Failed result with no placement and no message.
        /// </summary>
        public static ShowMRecResult FailResult(ShowAdsFailedCause cause) => new ShowMRecResult(ShowAdsResult.Failed, cause);
    }
}
