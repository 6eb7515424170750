/*
 * Names of analytics events and their parameters; AnalyticsApi.logError sends log_error with the
 * message parameter.
 */
namespace VelvaLin.AnalyticsSystem.Configs
{
    public static class EventConstant
    {
        public const string time_to_load_scene = "time_to_load_scene";
        public const string log_error = "log_error";
    }

    public static class EventParameter
    {
        public const string time = "time";
        public const string message = "message";
    }
}
