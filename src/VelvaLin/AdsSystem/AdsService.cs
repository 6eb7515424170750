using UnityEngine;

namespace VelvaLin.AdsSystem
{
    /// <summary>An ad network: initialises itself, then serves each ad format through its sub-service (null where it has none).</summary>
    public abstract class AdsService : MonoBehaviour
    {
        public abstract string ServiceId { get; }

        public bool Initialized { get; private set; }

        public abstract BannerAdsService Banner { get; }

        public abstract InterstitialAdsService Interstitial { get; }

        public abstract RewardedAdsService Rewarded { get; }

        public abstract AppOpenAdsService AppOpen { get; }

        public abstract MRecAdsService MRec { get; }

        public virtual NativeAdsService Native => null;

        protected abstract WaitToken<bool> ExecuteInitialize();

        /// <summary>Initialises the network; once it succeeds its sub-services and their placements are linked to it.</summary>
        public WaitToken<bool> Initialize()
        {
            WaitToken<bool> waitToken = ExecuteInitialize();
            waitToken.Done(initialized =>
            {
                Initialized = initialized;
                if (!initialized)
                    return;
                foreach (SubAdsService subAdsService in new SubAdsService[] { Banner, Interstitial, Rewarded, AppOpen, MRec, Native })
                    subAdsService?.Bind(this);
            });
            return waitToken;
        }

        public AdsPlacement GetNewMRecPlacement()
        {
            return new AdsPlacement { service = MRec };
        }
    }
}
