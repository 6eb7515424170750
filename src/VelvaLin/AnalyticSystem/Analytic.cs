using System.Collections.Generic;
using VelvaLin.AnalyticsSystem;

namespace VelvaLin.AnalyticSystem
{
    /// <summary>An analytics event: its name and parameters.</summary>
    public class AnalyticEvent
    {
        public string name;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
    }

    /// <summary>The events of a mini-game's missions (one request of the game each).</summary>
    public static class Analytic
    {
        public static AnalyticEvent LogStartMission(string mission)
        {
            return new AnalyticEvent { name = "mission_start", parameters = { { "mission", mission } } };
        }

        public static AnalyticEvent LogCompleteMission(string mission, bool success)
        {
            return new AnalyticEvent { name = "mission_complete", parameters = { { "mission", mission }, { "success", success } } };
        }

        public static AnalyticEvent LogUseHint(string itemId)
        {
            return new AnalyticEvent { name = "use_hint", parameters = { { "item", itemId } } };
        }
    }

    /// <summary>Sends an event to the analytics services (Firebase and AppsFlyer).</summary>
    public static class AnalyticHelper
    {
        public static void LogEvent(AnalyticEvent analyticEvent)
        {
            AnalyticsApi.instance.logEvent(analyticEvent.name, analyticEvent.parameters);
        }
    }
}
