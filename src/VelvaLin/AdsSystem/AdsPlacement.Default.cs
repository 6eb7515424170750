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
            bool result;
            result = (AdsManager.Banner.IsDefaultPlacement(placementName) || AdsManager.Interstitial.IsDefaultPlacement(placementName) || AdsManager.Rewarded.IsDefaultPlacement(placementName));
            return result;
        }

        public bool IsDefault()
        {
            bool result;
            result = (name == AdsPlacement.defaultName);
            return result;
        }

        public static AdsPlacement CreateDefault(string placementKey)
        {
            AdsPlacement adsPlacement;
            adsPlacement = new AdsPlacement();
            adsPlacement.name = AdsPlacement.defaultName;
            adsPlacement.key = placementKey;
            return adsPlacement;
        }
    }
}
