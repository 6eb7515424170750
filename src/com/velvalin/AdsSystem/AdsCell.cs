/*
 * Base for one ad slot that ties a service and a placement to caller parameters and builds event
 * payloads from them.
 */
using System.Collections.Generic;
using VelvaLin.AdsSystem.Core;

namespace VelvaLin.AdsSystem
{
    public abstract class AdsCell
    {
        public AdsService AdsService { get; protected set; }
        public AdsPlacement AdsPlacement { get; protected set; }
        public Dictionary<object, object> Parameters { get; set; }

        /// <summary>The data of an event of this cell's ad.</summary>
        protected T EventData<T>() where T : AdsEventDataBase, new()
        {
            // AdsService and AdsPlacement must be set first or this throws; Parameters may be
            // null.
            return new T { adsServiceId = AdsService.ServiceId, placementName = AdsPlacement.placementName, parameters = Parameters };
        }
    }
}
