using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace VelvaLin.GameLogicSystem
{
    public static class GameManager
    {
        public static readonly SceneSystem sceneSystem = new SceneSystem();
    }

    public class SceneSystem
    {
        public string CurrentSceneName => SceneManager.GetActiveScene().name;
    }

    public static class GameLogicHelper
    {
        /// <summary>US dollars for one unit of each currency an ad network may pay in.</summary>
        private static readonly Dictionary<string, float> usdPerUnit = new Dictionary<string, float>
        {
            { "USD", 1f },
            { "EUR", 1.08f },
            { "GBP", 1.27f },
            { "JPY", 0.0067f },
            { "KRW", 0.00073f },
            { "VND", 0.00004f },
        };

        /// <summary>The value in US dollars; unchanged for a currency not in the table.</summary>
        public static float ConvertCurrencyCodeToUSD(float value, string currencyCode)
        {
            return usdPerUnit.TryGetValue(currencyCode ?? "", out var rate) ? value * rate : value;
        }
    }
}
