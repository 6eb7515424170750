using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    /// <summary>Keys of the parameters a show is given.</summary>
    public static class AdsDefine
    {
        public const string keyWhere = "where";
        public const string keyReason = "reason";
        public const string keyPlacementName = "placement";

        /// <summary>The placement name that stands for any placement.</summary>
        public const string AllPlacementName = "All";
    }

    public static class Ads
    {
        public const string WhereKeyName = AdsDefine.keyWhere;
        public const string ReasonKeyName = AdsDefine.keyReason;
    }

    public static class AdsConstants
    {
        /// <summary>PlayerPrefs key: mini-game wins needed before interstitials show.</summary>
        public const string KEY_ADS_MIN_WIN_MINI_GAME = "ads_min_win_mini_game";
    }

    public static class Utils
    {
        /// <summary>The parameters of a show: where and why it is asked, those given.</summary>
        public static Dictionary<object, object> MakeParameter(string where = null, string reason = null)
        {
            Dictionary<object, object> parameters = new Dictionary<object, object>();
            if (!string.IsNullOrEmpty(where))
                parameters[AdsDefine.keyWhere] = where;
            if (!string.IsNullOrEmpty(reason))
                parameters[AdsDefine.keyReason] = reason;
            return parameters;
        }

        public static string ToStringPro(this List<AdsPlacement> listPlacement) => $"[{string.Join(", ", listPlacement.Select(p => p.placementName))}]";
    }

    public static class AdsConst
    {
        public const string TAG = "[Ads]";
    }

    public static class AdsDebug
    {
        public static void Log(string message) => Debug.Log($"{AdsConst.TAG} {message}");
        public static void LogWarning(string message) => Debug.LogWarning($"{AdsConst.TAG} {message}");
        public static void LogError(string message) => Debug.LogError($"{AdsConst.TAG} {message}");
    }

    public static class AdsLogger
    {
        public static void Log(string message) => AdsDebug.Log(message);
        public static void LogWarning(string message) => AdsDebug.LogWarning(message);
        public static void LogError(string message) => AdsDebug.LogError(message);
    }

    public static class UniTime
    {
        /// <summary>Seconds since 1970-01-01 UTC by the device clock.</summary>
        public static long UtcNowUnix => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static class SystemLock
    {
        /// <summary>Runs the action now: no lock is ever taken on these keys.</summary>
        public static void RunWhenIsFree(string key, Action action) => action();
    }
}
