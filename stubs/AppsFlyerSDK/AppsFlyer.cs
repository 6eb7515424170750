// Stand-in for the AppsFlyer Unity SDK (AppsFlyerSDK; no AppsFlyer off a device): prints what it is asked and keeps the keys and host it was given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AppsFlyerSDK
{
    public enum AppsFlyerAdRevenueMediationNetworkType
    {
        AppsFlyerAdRevenueMediationNetworkTypeGoogleAdMob = 1,
        AppsFlyerAdRevenueMediationNetworkTypeIronSource = 2,
        AppsFlyerAdRevenueMediationNetworkTypeApplovinMax = 3,
        AppsFlyerAdRevenueMediationNetworkTypeCustomMediation = 7,
    }

    public class AppsFlyer : MonoBehaviour
    {
        public static string devKey { get; private set; }
        public static string appId { get; private set; }
        public static string host { get; private set; }
        public static bool isDebug { get; private set; }
        public static bool started { get; private set; }

        public static void setIsDebug(bool shouldEnable) => isDebug = shouldEnable;

        /// <summary>
        /// The gameObject argument is ignored here, so no conversion-data callbacks ever arrive,
        /// while the AppsFlyer SDK sends them to that object.
        /// </summary>
        public static void initSDK(string devKey, string appID, MonoBehaviour gameObject)
        {
            AppsFlyer.devKey = devKey;
            appId = appID;
            Debug.Log($"[AppsFlyer] init {devKey} {appID}");
        }

        public static void startSDK()
        {
            started = true;
            Debug.Log("[AppsFlyer] start");
        }

        public static void setHost(string hostPrefixName, string hostName)
        {
            host = hostPrefixName + hostName;
            Debug.Log($"[AppsFlyer] host {host}");
        }

        /// <summary>The device's AppsFlyer id, once started.</summary>
        public static string getAppsFlyerId() => started ? "local-appsflyer-id" : null;

        public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
        {
            Debug.Log($"[AppsFlyer] event {eventName} {{{string.Join(", ", (eventValues ?? new Dictionary<string, string>()).Select(p => p.Key + ": " + p.Value))}}}");
        }
    }
}
