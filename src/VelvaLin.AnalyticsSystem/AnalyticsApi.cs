/*
 * Sends each analytics event through the shared instance to both Firebase Analytics and AppsFlyer,
 * unless SetConsent(false) has been called; consent starts granted. Firebase gets typed parameters
 * built by ToParameter, while AppsFlyer gets every value as an invariant-culture string. logError
 * wraps a message in the log_error event. AddUserPropertyData sets a Firebase user property from
 * saved data and does not check consent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AppsFlyerSDK;
using Firebase.Analytics;
using VelvaLin.AnalyticsSystem.Configs;

namespace VelvaLin.AnalyticsSystem
{
    /// <summary>The game's analytics: each event goes to Firebase Analytics and to AppsFlyer, while the user consents.</summary>
    public class AnalyticsApi
    {
        public static readonly AnalyticsApi instance = new AnalyticsApi();

        private bool consent = true;

        public void logEvent(string eventName, Dictionary<string, object> parameters)
        {
            if (!consent)
                return;

            // A null dictionary becomes an empty one, so both SDKs still get the event with no
            // parameters.
            parameters = parameters ?? new Dictionary<string, object>();
            FirebaseAnalytics.LogEvent(eventName, parameters.Select(p => ToParameter(p.Key, p.Value)).ToArray());
            // Invariant culture writes 1.5 as "1.5" whatever the device locale.
            AppsFlyer.sendEvent(eventName, parameters.ToDictionary(p => p.Key, p => Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public void logError(string message)
        {
            logEvent(EventConstant.log_error, new Dictionary<string, object> { { EventParameter.message, message } });
        }

        public void SetConsent(bool granted)
        {
            consent = granted;
        }

        public void AddUserPropertyData(UserPropertyData data)
        {
            FirebaseAnalytics.SetUserProperty(data.nameKey, data.valueNumber.ToString(CultureInfo.InvariantCulture));
        }

        internal static Parameter ToParameter(string name, object value)
        {
            switch (value)
            {
                case int _:
                case long _:
                case short _:
                case byte _:
                case bool _:
                    // Whole numbers and bools go as long: true becomes 1 and false becomes 0.
                    return new Parameter(name, Convert.ToInt64(value));
                case float f:
                    // Going through decimal keeps the float's shown digits: 0.1f gives 0.1 rather
                    // than 0.100000001490116. A NaN or infinite float throws OverflowException
                    // here.
                    return new Parameter(name, (double)(decimal)f);
                case double _:
                case decimal _:
                    return new Parameter(name, Convert.ToDouble(value, CultureInfo.InvariantCulture));
                default:
                    // Anything else, strings and null included, is sent as text; null becomes
                    // empty text.
                    return new Parameter(name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>A user property kept in the save data: its key and number.</summary>
    [Serializable]
    public class UserPropertyData
    {
        public string nameKey;
        public int valueNumber;
    }
}
