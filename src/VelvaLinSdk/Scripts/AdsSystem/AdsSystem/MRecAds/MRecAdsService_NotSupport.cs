/*
 * Implements every MRecAdsService member as a no-op. GetListPlacement returns a new empty list,
 * AddPlacement, RemovePlacement and IsReady return false, and ClearListPlacement, Load and Hide do
 * nothing. Because the list is always empty, the inherited IsAnyReady returns false and HideAll
 * hides nothing.
 */
using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    public class MRecAdsService_NotSupport : MRecAdsService
    {
        public override List<AdsPlacement> GetListPlacement()
        {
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

        /// <summary>
        /// The token is completed with MRecAdsService_NotSupport before it is returned, so no
        /// asynchronous work ever runs.
        /// </summary>
        public override WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, MRecSize size, Dictionary<object, object> parameters)
        {
            WaitToken<ShowMRecResult> showTokenNotSupport = new WaitToken<ShowMRecResult>();
            showTokenNotSupport.Complete(ShowMRecResult.FailResult(ShowAdsFailedCause.MRecAdsService_NotSupport));
            return showTokenNotSupport;
        }

        public override void Hide(string placementName)
        {
        }
    }
}
