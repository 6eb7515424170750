using VelvaLin.SaveGameSystem;
using VelvaLin.RxSystem;
using VelvaLin.AdsSystem.AdsServices.Fake;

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

        /// <summary>The fake ads service's active mode (off: it has no ad ready).</summary>
        public static FakeAdsActiveMode ActiveMode
        {
            get => FakeAdsService.instance.ActiveMode;
            set => FakeAdsService.instance.ActiveMode = value;
        }

        /// <summary>The fake ads service's show mode (silent: its full-screen ads end as finished, unseen).</summary>
        public static FakeAdsShowMode ShowMode
        {
            get => FakeAdsService.instance.ShowMode;
            set => FakeAdsService.instance.ShowMode = value;
        }
    }
}
