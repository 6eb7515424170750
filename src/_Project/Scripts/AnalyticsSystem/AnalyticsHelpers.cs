/*
 * Builds event parameters in a fluent EventParam and forwards them to Firebase Analytics or
 * AppsFlyer, and names the event and parameter keys for both services. Firebase receives Parameter
 * objects built by AnalyticsApi.ToParameter; AppsFlyer receives every value as invariant-culture
 * text. The key classes hold plain string constants.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AppsFlyerSDK;
using Firebase.Analytics;
using VelvaLin.AnalyticsSystem;

namespace AnalyticsSystem
{
    /// <summary>The parameters of one event, added in turn.</summary>
    public class EventParam
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public EventParam Add(string key, object value)
        {
            // Assigns through the indexer, so adding a key twice keeps the last value instead of
            // throwing.
            parameters[key] = value;
            // Returning this lets calls chain, as in new EventParam().Add("ad_format",
            // "inter").Add("value", 0.5).
            return this;
        }
    }

    public static class FirebaseHelper
    {
        public static void LogEvent(string key, EventParam param)
        {
            // Each pair becomes one Firebase parameter; how each value type is converted is left
            // to AnalyticsApi.ToParameter.
            FirebaseAnalytics.LogEvent(key, param.parameters.Select(p => AnalyticsApi.ToParameter(p.Key, p.Value)).ToArray());
        }
    }

    public static class AppsFlyerHelper
    {
        public static void LogEvent(string key, EventParam param)
        {
            // Invariant culture keeps decimals stable: a revenue of 0.5 is sent as "0.5" under
            // every device locale, and a null value becomes an empty string.
            AppsFlyer.sendEvent(key, param.parameters.ToDictionary(p => p.Key, p => Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class FBEventKeys
    {
        public static class Ads
        {
            public const string Interstitial_Try = "ad_inter_try";
            public const string Interstitial_Load = "ad_inter_load";
            public const string Interstitial_Load_Failed = "ad_inter_load_failed";
            public const string Interstitial_Show = "ad_inter_show";
            public const string Interstitial_Show_Failed = "ad_inter_show_failed";
            public const string Rewarded_Try = "ad_reward_try";
            public const string Rewarded_Load_Failed = "ad_reward_load_failed";
            public const string Rewarded_Show = "ad_reward_show";
            public const string Rewarded_Show_Failed = "ad_reward_show_failed";
            public const string Rewarded_Earn_Reward = "ad_reward_earn";
            public const string Ad_Impression = "ad_impression";
        }
    }

    public static class FBParameterKeys
    {
        public const string ad_network = "ad_network";
        public const string scene_name = "scene_name";

        public static class Ads
        {
            /// <summary>
            /// In this nested class the constant names and their values differ (source is sent as
            /// ad_platform, ad_network as ad_source), so use the constant, not its name.
            /// </summary>
            public const string source = "ad_platform";
            public const string ad_network = "ad_source";
            public const string ad_unit_id = "ad_unit_name";
            public const string ad_format = "ad_format";
            public const string ad_revenue = "value";
            public const string currency = "currency";
            public const string af_currency = "af_revenue";
        }
    }

    public static class AFEventKeys
    {
        public const string Interstitial_Try = "af_inters_ad_eligible";
        public const string Interstitial_Load = "af_inters_api_called";
        public const string Interstitial_Show = "af_inters_displayed";
        public const string Rewarded_Try = "af_rewarded_ad_eligible";
        public const string Rewarded_Load = "af_rewarded_api_called";
        public const string Rewarded_Show = "af_rewarded_displayed";
        public const string Ad_Impression = "af_ad_impression";
    }

    public static class AFParameterKeys
    {
        public const string ad_network = "ad_network";
        public const string scene_name = "scene_name";
        public const string placement = "placement";
        public const string af_currency = "af_revenue";
    }
}
