/*
 * Rewarded format of the fake ad service. It keeps a serialized placement list and delegates
 * loading, readiness, consuming and showing to the owning FakeAdsService. Show returns
 * NoAdsServiceReady for a placement that is not loaded. Otherwise it consumes the placement and
 * opens the full-screen fake with Finished, Skipped and Failed results prepared for that
 * placement.
 */
namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// The <see cref="RewardedAdsService"/> For Fake Ads Service
    /// </summary>
    [System.Serializable]
    public class FakeRewardedAdsService : RewardedAdsService
    {
        [SerializeField] private List<AdsPlacement> listRewardedPlacement;

        #region Getter

        /// <inheritdoc cref="AdsService.GetListPlacement"/>
        public override List<AdsPlacement> GetListPlacement()
        {
            // Returns the live list rather than a copy, so callers' changes alter the stored
            // placements.
            return this.listRewardedPlacement;
        }

        /// <summary>
        /// The provider must be a FakeAdsService for the delegating members below, because the as
        /// cast yields null for any other type.
        /// </summary>
        private FakeAdsService CastedAdsService => this.AdsServiceProvider as FakeAdsService;

        #endregion


        #region Implement Method
        /// <inheritdoc cref="AdsService.AddPlacement"/>
        public override bool AddPlacement(string placementName, string placementKey)
        {
            // Names are not checked for duplicates: adding the same name twice stores two entries,
            // and the method always reports true.
            this.listRewardedPlacement.Add(new AdsPlacement(placementName, placementKey));
            return true;
        }

        /// <inheritdoc cref="AdsService.RemovePlacement"/>
        public override bool RemovePlacement(string placementName)
        {
            // Removes every entry with that name, so duplicates go together; it returns true only
            // if at least one matched.
            return this.listRewardedPlacement.RemoveAll(p => p.placementName == placementName) > 0;
        }

        /// <inheritdoc cref="AdsService.ClearListPlacement"/>
        public override void ClearListPlacement() => this.listRewardedPlacement.Clear();

        /// <inheritdoc cref="AdsService.IsReady"/>
        public override bool IsReady(string placementName)
        {
            // Readiness is decided entirely by the fake service's loaded state for this format and
            // placement.
            return this.CastedAdsService.IsLoaded(this, placementName);
        }

        /// <inheritdoc cref="AdsService.Load"/>
        public override void Load(string placementName) => this.CastedAdsService.Load(this, placementName, this.CastedAdsService.delayShowAds);

        /// <inheritdoc cref="RewardedAdsService.Show(string, Dictionary{object, object})"/>
        public override WaitToken<ShowRewardedResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            // An unloaded placement never opens the screen or consumes anything; the caller gets
            // NoAdsServiceReady for that placement.
            if (this.IsReady(placementName) == false)
            {
                return this.WaitForPendingToken(new ShowRewardedResult(RewardedShowResult.NoAdsServiceReady, placementName));
            }

            // Consume is called before the screen opens, whichever button the player later
            // presses.
            this.CastedAdsService.Consume(this, placementName);
            // Three results are prepared in finished, skipped, failed order, and ShowFullScreen
            // decides which one the returned token receives.
            return this.CastedAdsService.ShowFullScreen("Rewarded Ad", new ShowRewardedResult(RewardedShowResult.Finished, placementName),
                new ShowRewardedResult(RewardedShowResult.Skipped, placementName), new ShowRewardedResult(RewardedShowResult.Failed, placementName));
        }
        #endregion
    }
}
