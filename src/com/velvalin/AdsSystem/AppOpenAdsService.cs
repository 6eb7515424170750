/*
 * Base for a service that owns a set of app-open placements. Subclasses supply the placement list,
 * readiness, loading and showing. This class builds on them to list placement names, check whether
 * any placement is ready, and load every placement that is neither ready nor loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public abstract class AppOpenAdsService : SubAdsService
    {
        public abstract override List<AdsPlacement> GetListPlacement();
        
        public List<string> GetListPlacementName()
        {
            return GetListPlacement().Select(p => p.placementName).ToList();
        }
        
        public abstract bool AddPlacement(string placementName, string placementKey);

        public abstract bool RemovePlacement(string placementName);

        public abstract void ClearListPlacement();

        public abstract override bool IsReady(string placementName);

        public bool IsAnyReady()
        {
            // Returns false for an empty placement list.
            return GetListPlacement().Exists(p => IsReady(p.placementName));
        }

        public override void LoadAllPlacementNotReady()
        {
            foreach (var placement in GetListPlacement())
            {
                // Skipping placements that are already loading avoids starting a second load for
                // the same placement.
                if (IsReady(placement.placementName) == false && IsLoad(placement.placementName) == false)
                    Load(placement.placementName);
            }
        }

        public abstract override void Load(string placementName);

        public abstract WaitToken<ShowAppOpenResult> Show(
            string placementName, Dictionary<object, object> parameters);
    }
}
