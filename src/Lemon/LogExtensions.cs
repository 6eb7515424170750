using UnityEngine;

namespace Lemon
{
    public static class LogExtensions
    {
        /// <summary>Logs the text to the console.</summary>
        public static void Log(this string text)
        {
            Debug.Log(text);
        }
    }
}
