namespace VelvaLin.AdsSystem.AdsNetworks.Admobs.Ads
{
    /// <summary>The AdMob placement of rewarded ads in use (none: the game's ads come from AppLovin MAX).</summary>
    public static class AdmobRewardAdsNetwork
    {
        public static string placementName;
    }

    /// <summary>The AdMob placement of interstitial ads in use (none: the game's ads come from AppLovin MAX).</summary>
    public static class AdmobInterstitialAdsNetwork
    {
        public static string placementName;
    }
}
