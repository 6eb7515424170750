// Stand-in for Firebase Analytics (Firebase.Analytics; no Firebase off a device): prints each event with its parameters, each user property and the user id.
using System;
using System.Globalization;
using System.Linq;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly object Value;

        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }

        public override string ToString() => Name + ": " + Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    public static class FirebaseAnalytics
    {
        public const string EventAppOpen = "app_open";

        public static string UserId { get; private set; }

        public static void LogEvent(string name) => LogEvent(name, new Parameter[0]);

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            UnityEngine.Debug.Log($"[Firebase] event {name} {{{string.Join(", ", parameters.Select(p => p.ToString()))}}}");
        }

        public static void SetUserProperty(string name, string property)
        {
            UnityEngine.Debug.Log($"[Firebase] user property {name} = {property}");
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
            UnityEngine.Debug.Log($"[Firebase] user id {userId}");
        }
    }
}
