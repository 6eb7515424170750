namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// The <see cref="RewardedAdsService"/> For Fake Ads Service
    /// </summary>
    [System.Serializable]
    public class FakeRewardedAdsService : RewardedAdsService
    {
        [SerializeField] private List<AdsPlacement> listRewardedPlacement;

        #region Getter

        /// <inheritdoc cref="AdsService.GetListPlacement"/>
        public override List<AdsPlacement> GetListPlacement()
        {
            return null;
        }

        private FakeAdsService CastedAdsService => null;

        #endregion


        #region Implement Method
        /// <inheritdoc cref="AdsService.AddPlacement"/>
        public override bool AddPlacement(string placementName, string placementKey)
        {
            return default;
        }

        /// <inheritdoc cref="AdsService.RemovePlacement"/>
        public override bool RemovePlacement(string placementName)
        {
            return default;
        }

        /// <inheritdoc cref="AdsService.ClearListPlacement"/>
        public override void ClearListPlacement() { }

        /// <inheritdoc cref="AdsService.IsReady"/>
        public override bool IsReady(string placementName)
        {
            return default;
        }

        /// <inheritdoc cref="AdsService.Load"/>
        public override void Load(string placementName) { }

        /// <inheritdoc cref="RewardedAdsService.Show(string, Dictionary{object, object})"/>
        public override WaitToken<ShowRewardedResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            return default;
        }
        #endregion
    }
}
