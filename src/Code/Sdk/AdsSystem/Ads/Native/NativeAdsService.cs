/*
 * Base class for native ad services. Subclasses supply the placement list, readiness checks,
 * loading and showing. The shared helpers build placement names, report whether any placement is
 * ready, and batch-load placements from those overrides.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public abstract class NativeAdsService : SubAdsService
    {
        public List<string> GetListPlacementName()
        {
            return GetListPlacement().Select(p => p.placementName).ToList();
        }

        public abstract override List<AdsPlacement> GetListPlacement();

        public bool IsAnyReady()
        {
            // Stops at the first placement that IsReady accepts; an empty list returns false.
            return GetListPlacement().Exists(p => IsReady(p.placementName));
        }

        public abstract bool AddPlacement(string placementName, string placementKey);

        public abstract bool RemovePlacement(string placementName);

        public abstract void ClearListPlacement();

        public abstract override bool IsReady(string placementName);

        public override void LoadAllPlacementNotReady()
        {
            // Skips placements that are already ready or that IsLoad reports as loading. The names
            // are copied into a list first, so Load runs over a fixed snapshot rather than a live
            // query.
            var listPlacementName = GetListPlacement()
                .Where(p => (IsReady(p.placementName) == false && IsLoad(p.placementName) == false))
                .Select(p => p.placementName)
                .ToList();

            foreach(var item in listPlacementName)
            {
                Load(item);
            }
        }

        public abstract override void Load(string placementName);

        public abstract WaitToken<ShowNativeResult> Show(string placementName, NativeLayout layout, Dictionary<object, object> parameters);
    }
}
