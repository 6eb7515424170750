/*
 * Base for one rewarded ad slot: subclasses do the actual work in ExecuteLoad, ExecuteShow and
 * ExecuteDestroy and report back through the protected Set and Notify methods. Those methods move
 * AdsStatus through Loading, WaitToShow, Showing and then Finished, Skipped or Failed, send the
 * matching event on AdsManager.Rewarded.Events, and complete the token passed to Show. Destroy
 * returns the status to WaitToLoad.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public abstract class RewardedAdsCell : AdsCell
    {
        public RewardedAdsCellStatus AdsStatus { get; private set; }

        private float timeStartShow;

        private bool isEarnedRewarded;

        /// <summary>
        /// Token from the latest parameterized Show; a display failure or a close completes it, but
        /// a load failure does not.
        /// </summary>
        private WaitToken<ShowRewardedResult> showToken;

        public bool IsReady() => AdsStatus == RewardedAdsCellStatus.WaitToShow;

        public bool IsLoading() => AdsStatus == RewardedAdsCellStatus.Loading;

        /// <summary>Shows the ad; the token completes as it closes or fails.</summary>
        public void Show(Dictionary<object, object> parameters, WaitToken<ShowRewardedResult> waitToken)
        {
            Parameters = parameters;
            showToken = waitToken;
            Show();
        }

        protected void SetAdsLoaded()
        {
            AdsStatus = RewardedAdsCellStatus.WaitToShow;
            AdsManager.Rewarded.Events.OnLoaded.Send(EventData<OnRewardedLoadedData>());
        }
        protected void SetAdsLoadFailed(int? errorCode, string errorMessage)
        {
            AdsStatus = RewardedAdsCellStatus.Failed;
            AdsManager.Rewarded.Events.OnLoadFailed.Send(EventData<OnRewardedLoadFailedData>());
        }

        protected void NotifyAdsDisplayed()
        {
            AdsStatus = RewardedAdsCellStatus.Showing;
            timeStartShow = Time.realtimeSinceStartup;
            AdsManager.Rewarded.Events.OnDisplayed.Send(EventData<OnRewardedDisplayedData>());
        }
        
        protected void SetAdsDisplayFailed(int? errorCode, string errorMessage)
        {
            AdsStatus = RewardedAdsCellStatus.Failed;
            AdsManager.Rewarded.Events.OnDisplayFailed.Send(EventData<OnRewardedDisplayFailedData>());
            // A null error code is reported as 0.
            showToken?.SetResult(new ShowRewardedResult(AdsPlacement.placementName, errorMessage, errorCode ?? 0));
        }

        protected void SetAdsClosed()
        {
            // The outcome depends on whether SetEarnedReward ran since the last Show, so a
            // subclass must report the reward before the close for the show to count as Finished.
            AdsStatus = isEarnedRewarded ? RewardedAdsCellStatus.Finished : RewardedAdsCellStatus.Skipped;
            EmitEvent_OnClosed();
            showToken?.SetResult(new ShowRewardedResult(isEarnedRewarded ? RewardedShowResult.Finished : RewardedShowResult.Skipped, AdsPlacement.placementName));
        }

        protected void SetEarnedReward()
        {
            isEarnedRewarded = true;
            EmitEvent_OnEarnedReward();
        }

        private void EmitEvent_OnEarnedReward()
        {
            AdsManager.Rewarded.Events.OnEarnedReward.Send(EventData<OnEarnedRewardData>());
        }

        private void EmitEvent_OnClosed()
        {
            AdsManager.Rewarded.Events.OnClosed.Send(EventData<OnRewardedClosedData>());
        }
        
        public void Load()
        {
            AdsStatus = RewardedAdsCellStatus.Loading;
            ExecuteLoad();
        }

        public void Show()
        {
            // Reset for each show so that a reward from an earlier display cannot mark this one
            // Finished.
            isEarnedRewarded = false;
            ExecuteShow();
        }
        
        public void Destroy()
        {
            // The status is set after teardown, so the cell ends in WaitToLoad whatever the
            // subclass reported during ExecuteDestroy.
            ExecuteDestroy();
            AdsStatus = RewardedAdsCellStatus.WaitToLoad;
        }

        protected abstract void ExecuteLoad();
        protected abstract void ExecuteShow();
        protected abstract void ExecuteDestroy();
    }
}
