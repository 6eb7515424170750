using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    /// <summary>
    /// Platform-facing MRec service. The placement list comes from the subclass, so helpers here
    /// work for any platform's list.
    /// </summary>
    public abstract class MRecAdsService : SubAdsService
    {
        public List<string> GetListPlacementName()
        {
            // Builds a new list on each call; changing it does not touch the service's placements.
            return (from p in GetListPlacement() select p.PlacementName).ToList();
        }

        public bool IsAnyReady()
        {
            foreach (var placement in GetListPlacement())
            {
                if (placement.IsReady())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Placements that are ready or already loading are skipped, so repeated calls do not stack
        /// duplicate load requests.
        /// </summary>
        public override void LoadAllPlacementNotReady()
        {
            foreach (var placement in GetListPlacement())
            {
                if (!IsReady(placement.PlacementName) && !IsLoad(placement.PlacementName))
                    Load(placement.PlacementName);
            }
        }

        #region MRecService abstract

        /// <summary>
        /// Trả về list <c>AdsPlacement</c> hiện tại. Phụ thuộc vào android/ios
        /// </summary>
        /// <returns></returns>
        public abstract override List<AdsPlacement> GetListPlacement();
        /// <summary>
        /// Tạo mới <c>AdsPlacement</c> và trả về bool biểu thị create thành công hay không
        /// </summary>
        /// <param name="placementName"></param>
        /// <param name="placementKey"></param>
        /// <returns></returns>
        public abstract bool AddPlacement(string placementName, string placementKey);
        /// <summary>
        /// Xóa <c>AdsPlacement</c> và trả về bool biểu thị remove thành công hay không
        /// </summary>
        /// <param name="placementName"></param>
        public abstract bool RemovePlacement(string placementName);
        /// <summary>
        /// Xóa tất cả <c>AdsPlacement</c>
        /// </summary>
        public abstract void ClearListPlacement();

        public abstract override bool IsReady(string placementName);
        public abstract WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, MRecSize size, Dictionary<object, object> parameters);
        public abstract void Hide(string placementName);

        /// <summary>
        /// Default hides each placement by name in list order; subclasses may override with a
        /// batched hide.
        /// </summary>
        public virtual void HideAll() { GetListPlacement().ForEach(p => Hide(p.PlacementName)); }
        #endregion
    }
}
