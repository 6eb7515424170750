/*
 * A native ad service that does nothing: it reports an empty placement list and never-ready
 * placements, refuses placement edits, ignores loads and clears, and returns null from Show, which
 * NativeAdsManager replaces with a failed token.
 */
using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    public class NativeAdsService_NotSupport : NativeAdsService
    {
        public override List<AdsPlacement> GetListPlacement()
        {
            // A new empty list is returned on each call.
            return new List<AdsPlacement>();
        }

        public override bool AddPlacement(string placementName, string placementKey)
        {
            return false;
        }

        public override bool RemovePlacement(string placementName)
        {
            return false;
        }

        public override void ClearListPlacement()
        {
        }

        public override bool IsReady(string placementName)
        {
            return false;
        }

        public override void Load(string placementName)
        {
        }

        public override WaitToken<ShowNativeResult> Show(string placementName, NativeLayout layout, Dictionary<object, object> parameters)
        {
            return null;
        }
    }
}
