/*
 * Interstitial format of one network: the network implements Show, and the shared loader requests
 * each placement that is neither ready nor already loading.
 */
using System;
using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public abstract class InterstitialAdsService : SubAdsService
    {
        public override void LoadAllPlacementNotReady()
        {
            foreach (AdsPlacement placement in GetListPlacement())
            {
                // Skipping placements that are already loading prevents duplicate load requests.
                if (!IsReady(placement.placementName) && !IsLoad(placement.placementName))
                    Load(placement.placementName);
            }
        }

        public abstract WaitToken<ShowInterstitialResult> Show(string placementName, Dictionary<object, object> parameters);
    }
}
