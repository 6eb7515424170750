/*
 * Ties one ad placement, by name and key, to the sub-service that serves it, and asks that service
 * about readiness and loading by the placement's name. Load starts a load on the service and
 * returns an operation that completes once the placement is ready or the service stops loading it;
 * the operation succeeds only if the placement is ready.
 */
using System;
using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    public partial class AdsPlacement
    {
        public bool ignoreIfLoadError;
        public bool manualHide;
        public BannerPosition defaultPosition = BannerPosition.None;
        public BannerSize defaultSize;
        public List<AdsPlacement> showBehind;
        public bool imFirstShowBehind;

        /// <summary>The sub-service that serves the placement (set when its network initialises).</summary>
        [NonSerialized] public SubAdsService service;

        public AdsPlacement()
        {
        }

        public AdsPlacement(string name, string key)
        {
            this.name = name;
            this.key = key;
        }

        public string placementName { get => name; set => name = value; }
        public string placementKey { get => key; set => key = value; }
        public string PlacementName { get => name; set => name = value; }
        public string PlacementKey { get => key; set => key = value; }

        /// <summary>
        /// With no service set, the placement reads as not ready instead of throwing.
        /// </summary>
        public bool IsReady() => service != null && service.IsReady(name);

        /// <summary>
        /// Always built as MRecAdsReadyData, so the MRecAdsReadyData cast in AdsReadyData works on
        /// it.
        /// </summary>
        public AdsReadyData AdsReadyData => new MRecAdsReadyData(service, name);

        /// <summary>Asks the service to load the placement; the operation tells when loading ended and how.</summary>
        public AdsLoadOperation Load(Dictionary<object, object> parameters)
        {
            // Needs service set; with it null this throws NullReferenceException.
            service.Load(name);
            return new AdsLoadOperation(this);
        }
    }

    public class AdsLoadOperation
    {
        private readonly AdsPlacement placement;

        public AdsLoadOperation(AdsPlacement placement)
        {
            this.placement = placement;
        }

        /// <summary>
        /// A failed load ends loading without the placement becoming ready, so the operation
        /// completes with ResultCode FAILED.
        /// </summary>
        public bool CheckCompleted() => placement.IsReady() || !placement.service.IsLoad(placement.name);

        public AdsResultCode ResultCode => placement.IsReady() ? AdsResultCode.SUCCESS : AdsResultCode.FAILED;

        /// <summary>
        /// Reports the same cause whatever ended the load.
        /// </summary>
        public ShowAdsFailedCause Cause => ShowAdsFailedCause.AdsIsNotReady;
    }
}
