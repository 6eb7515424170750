/*
 * Fake interstitial ads. Readiness and loading go through the owning FakeAdsService with its ad
 * delay. Show consumes a loaded placement, then opens a full-screen fake ad whose token ends
 * Finished, Skipped or Failed.
 */
using System;
using System.Collections.Generic;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    [Serializable]
    public class FakeInterstitialAdsService : InterstitialAdsService
    {
        /// <summary>
        /// Re-cast on each access; the methods below assume the provider is a FakeAdsService.
        /// </summary>
        private FakeAdsService CastedAdsService => this.AdsServiceProvider as FakeAdsService;

        public override List<AdsPlacement> GetListPlacement() => this.listPlacement;

        public override bool IsReady(string placementName) => this.CastedAdsService.IsLoaded(this, placementName);

        public override void Load(string placementName) => this.CastedAdsService.Load(this, placementName, this.CastedAdsService.delayShowAds);

        public override WaitToken<ShowInterstitialResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            if ( this.IsReady(placementName) == false )
            {
                // A placement that is not loaded gets NoAdsServiceReady and is neither consumed
                // nor shown.
                return this.WaitForPendingToken(ShowInterstitialResult.NoAdsServiceReady);
            }

            // The placement is consumed before the ad opens, so its load is used up by this show.
            this.CastedAdsService.Consume(this, placementName);
            return this.CastedAdsService.ShowFullScreen("Interstitial Ad", ShowInterstitialResult.Finished, ShowInterstitialResult.Skipped, ShowInterstitialResult.Failed);
        }
    }
}
