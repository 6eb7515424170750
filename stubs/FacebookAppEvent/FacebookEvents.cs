// Stand-in for the Facebook app events the game reports coins and gems to (FacebookAppEvent, over the Facebook SDK; no Facebook off a device): prints each event with its parameters.
using UnityEngine;

namespace FacebookAppEvent
{
    public static class FacebookEvents
    {
        public static void LogWaterLevelPlayEvent_To_Coin(string amount, string where, string reason) => Log("to_coin", amount, where, reason);
        public static void LogWaterLevelPlayEvent_Spend_Coin(string amount, string where, string reason) => Log("spend_coin", amount, where, reason);
        public static void LogWaterLevelPlayEvent_To_Gem(string amount, string where, string reason) => Log("to_gem", amount, where, reason);
        public static void LogWaterLevelPlayEvent_Spend_Gem(string amount, string where, string reason) => Log("spend_gem", amount, where, reason);

        private static void Log(string name, string amount, string where, string reason)
        {
            Debug.Log($"[Facebook] event {name} {{amount: {amount}, where: {where}, reason: {reason}}}");
        }
    }
}
