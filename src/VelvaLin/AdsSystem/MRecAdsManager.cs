/*
 * MRec manager helpers: they gather placements from the selector's services, load those not ready,
 * and send MRec events through the shared AdsManager.Events dispatcher.
 */
using System.Collections.Generic;
using System.Linq;

namespace VelvaLin.AdsSystem
{
    public partial class MRecAdsManager
    {
        /// <summary>The placements of every MRec service, those of the last service first.</summary>
        private List<AdsPlacement> listAdsPlacement => adsSelector.listService.AsEnumerable().Reverse().SelectMany(s => s.GetListPlacement()).ToList();

        public override void LoadAllPlacementNotReady()
        {
            adsSelector.listService.ForEach(service => service.LoadAllPlacementNotReady());
        }

        /// <summary>
        /// The list is rebuilt on each call with later services first, so a name used by two
        /// services resolves to the later service's placement.
        /// </summary>
        private AdsPlacement GetPlacement(string placementName) => listAdsPlacement.Find(p => p.PlacementName == placementName);

        private void DispatchAdsEvent(AdsEvent adsEvent, object data) => AdsManager.Events.Dispatch(adsEvent, data);
    }
}
