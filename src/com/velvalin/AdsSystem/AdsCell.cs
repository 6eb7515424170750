using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    public abstract class AdsCell
    {
        public AdsService AdsService { get; protected set; }
        public AdsPlacement AdsPlacement { get; protected set; }
        public Dictionary<object, object> Parameters { get; set; }
    }
}
