using VelvaLin.SaveGameSystem;
using VelvaLin.RxSystem;

namespace DataSystem.Ads
{
    public static class AdsDI
    {
        public static readonly Subject<RemoveAdsForeverChangedData> onRemoveAdsForeverChanged = new Subject<RemoveAdsForeverChangedData>();

        /// <summary>
        /// Removed Ads Forever
        /// </summary>
        public static bool IsRemovedAdsForever()
        {
            return (bool)SG.root["adRemoval"];
        }

        public static void SetRemovedAdsForeverStatus(bool status)
        {
            if (IsRemovedAdsForever() == status)
                return;

            SG.root["adRemoval"] = status;
            
            onRemoveAdsForeverChanged.Send(new RemoveAdsForeverChangedData(status));
        }
    }
}
