using VelvaLin.AdsSystem;

namespace VelvaLin.AnalyticsSystem
{
    /// <summary>Parameter names of ads analytics: the ads parameter keys.</summary>
    public static class AnalyticsParameter
    {
        public const string SHOW_PLACEMENT = AdsDefine.keyPlacementName;
        public const string WHERE_SHOW_ADS = AdsDefine.keyWhere;
        public const string REASON_TO_SHOW_ADS = AdsDefine.keyReason;
    }
}
