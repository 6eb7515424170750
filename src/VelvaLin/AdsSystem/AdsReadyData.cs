/*
 * Records which placement of a sub-service was picked and whether it was ready when picked, and
 * shows or hides MRec placements through that sub-service cast to MRecAdsService. A static set of
 * names tracks MRec placements whose show reported Success. Hiding removes a name only when asked,
 * and the showing and timeout checks read the set.
 */
using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    /// <summary>A placement of a sub-service picked to show; isSuccess: it was ready when picked.</summary>
    public partial class AdsReadyData
    {
        public SubAdsService service;
        public bool isSuccess;
        public AdsPlacement placement;
        public BannerEventType eventType;
        public AdsShowStatus status;

        public AdsReadyData()
        {
        }

        public AdsReadyData(SubAdsService service, string placementName)
        {
            this.service = service;
            this.placementName = placementName;
            adsService = service.AdsServiceProvider;
            placement = service.GetPlacement(placementName);
            // Fixed at construction; later loads or shows do not change it.
            isSuccess = placement != null && service.IsReady(placementName);
        }

        public AdsReadyData(NativeAdsManager adsManager, string placementName) : this(adsManager.AdsService, placementName)
        {
        }

        public string id => placementName;

        public AdsPlacement ReadyPlacement => placement;

        /// <summary>
        /// Throws InvalidCastException unless this object was created as an MRecAdsReadyData.
        /// </summary>
        public MRecAdsReadyData MRecAdsReadyData => (MRecAdsReadyData)this;

        public WaitToken<ShowMRecResult> ShowMRecAds(MRecPosition position, MRecSize size, Dictionary<object, object> parameters)
        {
            // The service must be an MRecAdsService, or this cast throws.
            WaitToken<ShowMRecResult> waitToken = ((MRecAdsService)service).Show(placementName, position, size, parameters);
            waitToken.Done(result =>
            {
                // Only a successful show is recorded, so after a failed show IsShowing stays
                // false.
                if (result.Result == ShowAdsResult.Success)
                    MRecAdsReadyData.showing.Add(placementName);
            });
            return waitToken;
        }
    }

    /// <summary>The ready data of an MRec placement, which also hides it.</summary>
    public class MRecAdsReadyData : AdsReadyData
    {
        /// <summary>
        /// Static and keyed by placement name alone, so every ready data object for the same name
        /// shares one showing state.
        /// </summary>
        internal static readonly HashSet<string> showing = new HashSet<string>();

        public MRecAdsReadyData(SubAdsService service, string placementName) : base(service, placementName)
        {
        }

        /// <summary>
        /// With removeShowing false, the ad is hidden but its name stays in the set, so IsShowing
        /// still returns true.
        /// </summary>
        public void HideMRecAds(bool removeShowing)
        {
            ((MRecAdsService)service).Hide(placementName);
            if (removeShowing)
                showing.Remove(placementName);
        }

        public bool IsShowing() => showing.Contains(placementName);

        public bool IsAnyReady() => ((MRecAdsService)service).IsAnyReady();

        /// <summary>
        /// True when the placement was ready when picked but no successful show has been recorded
        /// for its name.
        /// </summary>
        public bool IsEmptyTimeout() => isSuccess && !IsShowing();
    }
}
