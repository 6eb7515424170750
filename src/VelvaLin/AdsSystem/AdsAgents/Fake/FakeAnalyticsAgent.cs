/*
 * Fake ad network helpers: a banner unit name constant and three hooks that only write a
 * "[FakeAds]"-tagged line to the Unity log.
 */
using UnityEngine;

namespace VelvaLin.AdsSystem.AdsAgents.Fake
{
    public static class AdsCache
    {
        public static class AdsUnits
        {
            public const string BANNER = "banner";
        }
    }
}

namespace VelvaLin.AdsSystem.AdsAgents.Fake.Analytics
{
    /// <summary>The analytics of the fake ads: prints each ad event.</summary>
    public static class FakeAnalyticsAgent
    {
        public static void NotReady() => Debug.Log("[FakeAds] not ready");

        /// <summary>
        /// With no unit given, the logged line names "full screen".
        /// </summary>
        public static void OnImpression(string adsUnit = "full screen") => Debug.Log($"[FakeAds] impression {adsUnit}");

        public static void OnClosed(string adsUnit = "full screen") => Debug.Log($"[FakeAds] closed {adsUnit}");
    }
}
