/*
 * Ad show rules: each concrete condition answers CanShow, and IsEnoughCondition and IsSatisfied
 * both simply return that answer.
 */
using System;

namespace VelvaLin.AdsSystem
{
    public enum AdsConditionLogic
    {
        AllCondition,
        OneCondition
    }

    /// <summary>A rule an ad format checks before it shows.</summary>
    [Serializable]
    public abstract class AdsCondition
    {
        public AdsConditionLogic logic;
        public int maximumShow;
        /// <summary>
        /// BannerAdsManager raises this after each successful banner show.
        /// </summary>
        public int totalShowBannerAds;

        public abstract bool CanShow();

        public bool IsEnoughCondition() => CanShow();

        public bool IsSatisfied() => CanShow();
    }
}
