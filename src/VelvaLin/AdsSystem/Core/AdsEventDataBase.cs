using System.Collections.Generic;

namespace VelvaLin.AdsSystem.Core
{
    /// <summary>What every ads event tells: the service, the placement and the show's parameters.</summary>
    public abstract class AdsEventDataBase
    {
        public string adsServiceId;
        public string placementName;
        public Dictionary<object, object> parameters;

        // As the ads tracking reads an event: the ad it is about, and its network (the ads service).
        public AdsEventDataBase LoadingAssetInfo => this;
        public AdsEventDataBase LoadedAssetInfo => this;
        public AdsEventDataBase FailedAssetInfo => this;
        public AdsEventDataBase DisplayingAssetInfo => this;
        public string AdsNetwork => adsServiceId;
    }
}
