using System.Collections.Generic;

namespace VelvaLin.AdsSystem.Core
{
    /// <summary>What every ads event tells: the service, the placement and the show's parameters.</summary>
    public abstract class AdsEventDataBase
    {
        public string adsServiceId;
        public string placementName;
        public Dictionary<object, object> parameters;
    }
}
