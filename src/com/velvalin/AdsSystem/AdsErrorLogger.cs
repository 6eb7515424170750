/*
 * Declares a static class with a public static flag and a method whose body does nothing with its
 * arguments.
 */
namespace VelvaLin.AdsSystem
{
    public static class AdsErrorLogger
    {
        public static bool stopLogNotSupportAds;

        public static void NotSupportAdsFormat(string adsServiceId, AdsFormat adsFormat)
        {
        }
    }
}
