using System;

namespace VelvaLin.AdsSystem
{
    /// <summary>Shows through the sub-managers with callbacks: success when the ad was seen (finished or skipped), failure otherwise, then closed.</summary>
    public partial class AdsManager
    {
        public static void ShowInterstitial(Action<WaitToken<ShowInterstitialResult>> onAdvertSuccess, Action<WaitToken<ShowInterstitialResult>> onAdvertFailure, Action<WaitToken<ShowInterstitialResult>> onAdvertClosed)
        {
            Interstitial.Show().SetOnFinishWork(wt =>
            {
                bool seen = wt.Result == ShowInterstitialResult.Finished || wt.Result == ShowInterstitialResult.Skipped;
                (seen ? onAdvertSuccess : onAdvertFailure)?.Invoke(wt);
                onAdvertClosed?.Invoke(wt);
            });
        }

        /// <summary>With onRewarded, success only when the reward was earned.</summary>
        public static void ShowRewarded(bool onRewarded, Action<WaitToken<ShowRewardedResult>> onAdvertSuccess, Action<WaitToken<ShowRewardedResult>> onAdvertFailure, Action<WaitToken<ShowRewardedResult>> onAdvertClosed)
        {
            Rewarded.Show().SetOnFinishWork(wt =>
            {
                bool seen = wt.Result.Success || (!onRewarded && wt.Result.result == RewardedShowResult.Skipped);
                (seen ? onAdvertSuccess : onAdvertFailure)?.Invoke(wt);
                onAdvertClosed?.Invoke(wt);
            });
        }
    }
}
