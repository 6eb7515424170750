/*
 * Fake MRec ads. Placements live in listPlacement, and readiness and loading go through
 * FakeAdsService with the banner delay. Show opens the fake banner UI for one placement and
 * remembers which. Hide closes the UI only when asked for that remembered placement.
 */
using System;
using System.Collections.Generic;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    /// <summary>The fake MRec: shown on the fake banner UI, at its position and size.</summary>
    [Serializable]
    public class FakeMRecAdsService : MRecAdsService
    {
        /// <summary>
        /// Name of the placement on screen, or null when none is. A later Show for another
        /// placement replaces it as the one Hide accepts.
        /// </summary>
        private string showingPlacementName;

        private FakeAdsService CastedAdsService => this.AdsServiceProvider as FakeAdsService;

        public override List<AdsPlacement> GetListPlacement() => this.listPlacement;

        public override bool AddPlacement(string placementName, string placementKey)
        {
            // Names are not checked for duplicates, so adding a name twice stores two entries, and
            // the result is true either way. Each placement points back to this service.
            this.listPlacement.Add(new AdsPlacement(placementName, placementKey) { service = this });
            return true;
        }

        /// <summary>
        /// Removes every placement with that name and reports true if at least one went.
        /// </summary>
        public override bool RemovePlacement(string placementName) => this.listPlacement.RemoveAll(p => p.PlacementName == placementName) > 0;

        public override void ClearListPlacement() => this.listPlacement.Clear();

        public override bool IsReady(string placementName) => this.CastedAdsService.IsLoaded(this, placementName);

        public override void Load(string placementName) => this.CastedAdsService.Load(this, placementName, this.CastedAdsService.delayShowBanner);

        public override WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, MRecSize size, Dictionary<object, object> parameters)
        {
            if ( this.IsReady(placementName) == false )
            {
                // Not loaded: a failure with AdsIsNotReady is returned, and the UI is left alone.
                return this.WaitForPendingToken(ShowMRecResult.FailResult(ShowAdsFailedCause.AdsIsNotReady));
            }

            this.showingPlacementName = placementName;
            this.CastedAdsService.FakeAdsBannerUI.ShowUI(position, size);
            // Success is reported as soon as the banner UI is shown.
            return this.WaitForPendingToken(new ShowMRecResult(ShowAdsResult.Success, ShowAdsFailedCause.None, this.GetPlacement(placementName)));
        }

        public override void Hide(string placementName)
        {
            // Hiding any other placement does nothing, so the shown banner stays up.
            if ( this.showingPlacementName != placementName )
            {
                return;
            }

            this.showingPlacementName = null;
            this.CastedAdsService.FakeAdsBannerUI.Close();
        }
    }
}
