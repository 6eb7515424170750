using UnityEngine;

namespace VelvaLin.AdsSystem
{
    /// <summary>Runs once a rewarded ad has earned its reward.</summary>
    public delegate void RewardedCallback(ShowRewardedResult result);

    /// <summary>Runs once an interstitial has closed, or was not shown.</summary>
    public delegate void InterstitialCallback(ShowInterstitialResult result);

    /// <summary>The callback forms of the ads calls (the Lemon Invaders boosters and continue).</summary>
    public partial class AdsManager
    {
        /// <summary>Plays counted toward the next interstitial; the caller resets it once one was offered.</summary>
        public int CountToShowInterstitial { get; set; }

        /// <summary>Shows a rewarded ad; onRewarded runs only if the reward was earned.</summary>
        public void ShowRewarded(RewardedCallback onRewarded)
        {
            Rewarded.Show().Done(result =>
            {
                if (result.Success)
                    onRewarded(result);
            });
        }

        /// <summary>Logs the reward given for a rewarded ad.</summary>
        public void GiveRewardForRewardedVideo()
        {
            Debug.Log("[Ads] reward given for the rewarded video");
        }

        /// <summary>Shows an interstitial if its conditions hold (Show always checks them first: precheck); onClosed runs when it closes or is not shown.</summary>
        public void ShowInterstitial(InterstitialCallback onClosed, bool precheck = true)
        {
            Interstitial.Show().Done(result => onClosed(result));
        }
    }
}
