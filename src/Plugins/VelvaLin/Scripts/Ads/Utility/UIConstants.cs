namespace AdsSystem.Utility
{
    public static class UIConstants
    {
        /// <summary>The window during which AutoShowMRecAds shows its MRec.</summary>
        public const string TEXT_BukkenEstimateCurrentLocationWindow = "BukkenEstimateCurrentLocationWindow";
    }
}
