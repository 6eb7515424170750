/*
 * Gives a placement a name and a key, and makes placements that carry the shared defaultName.
 */
using System;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public partial class AdsPlacement
    {
        public static readonly string defaultName;

        public string name;
        public string key;

        public static bool IsDefault(string placementName)
        {
            // Only the banner, interstitial and rewarded managers are asked.
            return AdsManager.Banner.IsDefaultPlacement(placementName) || AdsManager.Interstitial.IsDefaultPlacement(placementName) || AdsManager.Rewarded.IsDefaultPlacement(placementName);
        }

        public bool IsDefault()
        {
            return name == AdsPlacement.defaultName;
        }

        public static AdsPlacement CreateDefault(string placementKey)
        {
            AdsPlacement adsPlacement = new AdsPlacement();
            adsPlacement.name = AdsPlacement.defaultName;
            adsPlacement.key = placementKey;
            return adsPlacement;
        }
    }
}
