// Stand-in for Firebase Remote Config (Firebase.RemoteConfig; no server off a device): fetching reads the values of Resources/FirebaseRemoteConfig.json (a flat JSON object), at once; activating makes the fetched values the ones read.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        public string StringValue { get; internal set; }
    }

    public sealed class FirebaseRemoteConfig
    {
        public const string SettingsPath = "FirebaseRemoteConfig";

        public static FirebaseRemoteConfig DefaultInstance { get; private set; } = new FirebaseRemoteConfig();

        /// <summary>For tests: a new start of the app, nothing fetched nor activated yet.</summary>
        public static void Reset() => DefaultInstance = new FirebaseRemoteConfig();

        private Dictionary<string, string> fetched;
        private Dictionary<string, string> active = new Dictionary<string, string>();

        public IEnumerable<string> Keys => active.Keys;

        public Task FetchAsync() => FetchAsync(TimeSpan.FromHours(12));

        public Task FetchAsync(TimeSpan cacheExpiration)
        {
            fetched = new Dictionary<string, string>();
            var settings = Resources.Load<TextAsset>(SettingsPath);
            if (settings != null)
            {
                foreach (var p in JsonDocument.Parse(settings.text).RootElement.EnumerateObject())
                    fetched[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            }
            Debug.Log($"[Firebase] remote config fetched {fetched.Count} values");
            return Task.CompletedTask;
        }

        /// <summary>True when there were fetched values not yet active.</summary>
        public Task<bool> ActivateAsync()
        {
            if (fetched == null)
                return Task.FromResult(false);
            active = fetched;
            fetched = null;
            return Task.FromResult(true);
        }

        public ConfigValue GetValue(string key)
        {
            active.TryGetValue(key, out var value);
            return new ConfigValue { StringValue = value ?? "" };
        }
    }
}
