/*
 * True when any of the selector's services has this placement and marks it as default.
 */
namespace VelvaLin.AdsSystem
{
    public partial class RewardedAdsManager
    {
        public bool IsDefaultPlacement(string placementName) => adsSelector.listService.Exists(s => s.GetPlacement(placementName)?.IsDefault() == true);
    }
}
