/*
 * Defines the abstract rewarded-ad service. Subclasses supply the placement list, per-placement
 * readiness, loading and showing. This base builds name lists, an any-ready check and bulk loading
 * on top of GetListPlacement, IsReady and Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public abstract class RewardedAdsService : SubAdsService
    {
        public abstract override List<AdsPlacement> GetListPlacement();

        public List<string> GetListPlacementName()
        {
            // Names come back in the order GetListPlacement returns the placements.
            return GetListPlacement().Select(p => p.placementName).ToList();
        }

        public abstract bool AddPlacement(string placementName, string placementKey);
        public abstract bool RemovePlacement(string placementName);
        public abstract void ClearListPlacement();

        public abstract override bool IsReady(string placementName);

        /// <summary>
        /// Stops at the first ready placement, and returns false when there are no placements.
        /// </summary>
        public bool IsAnyReady()
        {
            foreach (var placement in GetListPlacement())
            {
                if (IsReady(placement.placementName))
                    return true;
            }

            return false;
        }

        public override void LoadAllPlacementNotReady()
        {
            foreach (var placement in GetListPlacement())
            {
                // Only placements that report not ready are loaded, so placements that are already
                // ready are left alone.
                if (IsReady(placement.placementName) == false)
                {
                    Load(placement.placementName);
                }
            }
        }

        public abstract override void Load(string placementName);

        public abstract WaitToken<ShowRewardedResult> Show(string placementName,
            Dictionary<object, object> parameters);
    }
}
