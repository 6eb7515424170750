using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public abstract class AdsSelector : MonoBehaviour
    {
        /// <summary>The sub-services of one format, in the order their networks initialised; the last has priority.</summary>
        public List<SubAdsService> listService = new List<SubAdsService>();

        public bool selectAllReady;

        /// <summary>The one that serves when a single service serves: the last with a ready placement, else the last.</summary>
        public SubAdsService Preferred => listService.LastOrDefault(s => s.GetListPlacement()?.Exists(p => s.IsReady(p.placementName)) == true) ?? listService.LastOrDefault();

        public AdsReadyData SelectAdsReady(List<AdsReadyData> listAdsReady) => listAdsReady.FirstOrDefault();

        public AdsReadyData GetAdsReadyData(List<AdsReadyData> listAdsReady) => SelectAdsReady(listAdsReady);

        public abstract AdsReadyData SelectAdsReadyOrLoadIfNot();
        public abstract AdsReadyData SelectAdsReadyOrLoadIfNot(string placementName);
    }
}
