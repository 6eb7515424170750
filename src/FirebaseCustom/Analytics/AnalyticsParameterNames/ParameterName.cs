/*
 * Holds parameter keys as constants. Each text is identical to its field name, so the lower-case,
 * underscore-joined field name is itself the key.
 */
namespace FirebaseCustom.Analytics.AnalyticsParameterNames
{
    public static class ParameterName
    {
        public const string game_config_id = "game_config_id";
        public const string so_lan_va_so_ngay_mo_game = "so_lan_va_so_ngay_mo_game";
        public const string to_gold_amount = "to_gold_amount";
        public const string spend_gold_amount = "spend_gold_amount";
        public const string to_gem_amount = "to_gem_amount";
        public const string spend_gem_amount = "spend_gem_amount";
        public const string where = "where";
        public const string reason = "reason";
    }
}
