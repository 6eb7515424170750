using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public abstract class AppOpenAdsService : SubAdsService
    {
        public abstract List<AdsPlacement> GetListPlacement();
        
        public List<string> GetListPlacementName()
        {
            return null;
        }
        
        public abstract bool AddPlacement(string placementName, string placementKey);

        public abstract bool RemovePlacement(string placementName);

        public abstract void ClearListPlacement();

        public abstract bool IsReady(string placementName);

        public bool IsAnyReady()
        {
            return false;
        }

        public override void LoadAllPlacementNotReady()
        {
        }

        public abstract void Load(string placementName);

        public abstract WaitToken<ShowAppOpenResult> Show(
            string placementName, Dictionary<object, object> parameters);
    }
}
