/*
 * Base of each ad format within one network. Concrete formats supply the placement list, readiness
 * and loading. This class maps names to placements, tracks loading placements in a bit mask keyed
 * by list index, and builds AdsReadyData for ready or newly requested placements.
 * AdsService.Initialize calls Bind once the network is up; until then AdsServiceProvider is null
 * and Key starts with a bare dot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    /// <summary>One ad format of an ads service: its placements, their loading and showing.</summary>
    [Serializable]
    public abstract class SubAdsService
    {
        [SerializeField] protected List<AdsPlacement> listPlacement = new List<AdsPlacement>();

        /// <summary>Bit i is set while the placement at index i of the list is loading.</summary>
        public int loadingPlacementBits;

        public AdsService AdsServiceProvider { get; private set; }

        public AdsManager AdsManager => AdsManager.Instance;

        public string name => GetType().Name;

        public string Key => $"{AdsServiceProvider?.ServiceId}.{name}";

        public bool IsBlockLoading { get; set; }

        protected List<AdsPlacement> listAdsPlacement => listPlacement;

        public abstract List<AdsPlacement> GetListPlacement();

        public abstract bool IsReady(string placementName);

        public abstract void Load(string placementName);

        public abstract void LoadAllPlacementNotReady();

        public void LoadPlacement(string placementName) => Load(placementName);

        /// <summary>
        /// Returns the first match by name, or null when the name is absent or the list is null.
        /// </summary>
        public AdsPlacement GetPlacement(string placementName) => GetListPlacement()?.Find(p => p.placementName == placementName);

        public bool HasPlacement(string placementName) => GetPlacement(placementName) != null;

        /// <summary>
        /// Returns -1 when the placement is absent or the list is null.
        /// </summary>
        public int GetRegisteredIndexByName(string placementName) => GetListPlacement()?.FindIndex(p => p.placementName == placementName) ?? -1;

        /// <summary>
        /// The placement at index 2 tests mask 1 &lt;&lt; 2 = 4. HasPlacement is checked first, so
        /// an unknown name gives false.
        /// </summary>
        public bool IsLoad(string placementName) => HasPlacement(placementName) && (loadingPlacementBits & (1 << GetRegisteredIndexByName(placementName))) != 0;

        public void SetLoading(string placementName, bool loading)
        {
            int bit = 1 << GetRegisteredIndexByName(placementName);
            // Example: bits 0b001 with index 2 set to loading gives 0b101, and clearing index 0
            // then gives 0b100.
            loadingPlacementBits = loading ? loadingPlacementBits | bit : loadingPlacementBits & ~bit;
        }

        public MonoManager GetMonoManager() => MonoManager.Instance;

        protected WaitToken<T> WaitForPendingToken<T>(T result) => new WaitToken<T>(result);

        /// <summary>The placement (any, if no name is given) that is ready; isSuccess false if none.</summary>
        public AdsReadyData SearchPlacementReady(string placementName)
        {
            // With a null name, any ready placement qualifies, taking the first in list order. If
            // none is ready, the returned data carries the requested name, or null.
            AdsPlacement ready = GetListPlacement().FirstOrDefault(p => (placementName == null || p.placementName == placementName) && IsReady(p.placementName));
            return new AdsReadyData(this, ready?.placementName ?? placementName);
        }

        /// <summary>Loads the placement (every one, if no name is given) that is not ready.</summary>
        public AdsReadyData SearchPlacementNotReadyAndLoad(string placementName)
        {
            // Every matching placement that is not ready is loaded, even one already loading. The
            // returned data names the requested placement, not any placement that was loaded.
            foreach (AdsPlacement placement in GetListPlacement().Where(p => (placementName == null || p.placementName == placementName) && !IsReady(p.placementName)))
                Load(placement.placementName);
            return new AdsReadyData(this, placementName);
        }

        protected void NotifyEventsAndCreateDataForMAX(BannerAdsCell adsCell)
        {
            ((BannerAdsManager)AdsManager).Events.OnDisplayed.Send(new OnBannerDisplayedData { adsServiceId = AdsServiceProvider.ServiceId, placementName = adsCell.placement.placementName });
        }

        internal void Bind(AdsService adsService)
        {
            AdsServiceProvider = adsService;
            // Sets each placement's service to this sub-service.
            GetListPlacement()?.ForEach(p => p.service = this);
        }
    }
}
