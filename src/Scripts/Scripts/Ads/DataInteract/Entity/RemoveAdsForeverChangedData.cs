/*
 * Carries the new remove-ads-forever flag that AdsDI sends on onRemoveAdsForeverChanged.
 */
namespace DataSystem.Ads
{
    public struct RemoveAdsForeverChangedData
    {
        public bool removedAdsForever;

        public RemoveAdsForeverChangedData(bool removedAdsForever)
        {
            this.removedAdsForever = removedAdsForever;
        }
    }
}
