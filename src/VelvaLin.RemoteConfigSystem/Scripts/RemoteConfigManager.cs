/*
 * Keeps one scene instance that wraps a remote config service and tracks init and fetch status in
 * static properties. Values are looked up first in the service and then in locally registered
 * defaults. Awake claims the instance and starts initialisation. Each fetch finishes through a
 * wait token whose listener updates the static status. Two dictionaries hold defaults: one for
 * values added as collections, and a final lookup that GetValue reads and that also takes single
 * defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.FirebaseSystem;

namespace VelvaLin.RemoteConfigSystem
{
	public class RemoteConfigManager : MonoBehaviour
	{
		[SerializeField] private RemoteConfigService remoteConfigService;
		[SerializeField] private bool autoFetchConfig;
		
		public static InitStatus InitStatus { get; private set; }
		public static FetchConfigStatus FetchConfigStatus { get; private set; }
		
		private static RemoteConfigManager Instance;
		
		private static readonly WaitToken<InitStatus> wtInit = new WaitToken<InitStatus>();
		private static WaitToken<FetchConfigStatus> wtFetchConfig = new WaitToken<FetchConfigStatus>();
		private static readonly Dictionary<string, object> defaultConfig = new Dictionary<string, object>();
		private static readonly Dictionary<string, object> finalConfig = new Dictionary<string, object>();

		
		private void Awake()
		{
			// A second manager leaves the first in place and skips initialisation; it is not
			// destroyed.
			if (Instance) return;
			Instance = this;

			Init();
		}
		private void OnDestroy()
		{
			// Only the owning instance clears the static reference, so destroying a duplicate
			// leaves the live manager registered.
			if(Instance != this) return;
			Instance = null;
		}
		private void Start()
		{
		}
		private void Init()
		{
			if (CheckServiceNull()) return;
			
			InitStatus = InitStatus.Initializing;
			StartCoroutine(IEInit());

			IEnumerator IEInit()
			{
				var wtServiceInit = remoteConfigService.Initialize();
				yield return wtServiceInit;

				// Service success maps to Completed and failure to Failed, and the result also
				// completes wtInit.
				InitStatus = wtServiceInit.Value ? InitStatus.Completed : InitStatus.Failed;
				wtInit.SetData(InitStatus);

				if (autoFetchConfig)
					FetchConfig();
			}
		}
		
		private static bool CheckInstanceExist()
		{
			if (Instance) return true;
			
			Debug.LogError("Fail! RemoteConfigManager instance is null." +
			               "\nMake sure you added 'RemoteConfigPrefab' in your Scene.", Instance);
			
			return false;
		}
		private static bool CheckServiceNull()
		{
			if (Instance.remoteConfigService != null) return false;
			
			Debug.LogError($"Fail! There is no {nameof(RemoteConfigService)} for this Scene.");
			return true;
		}
		
		
		public static WaitToken<FetchConfigStatus> FetchConfig()
		{
			if (!CheckInstanceExist()) return null;
			if (CheckServiceNull()) return null;
			
			FetchConfigStatus = FetchConfigStatus.Fetching;
			// A finished token is replaced so awaiting callers get a fresh one. An unfinished
			// token is reused, so overlapping fetches share it.
			if (wtFetchConfig.isDone) wtFetchConfig = new WaitToken<FetchConfigStatus>();
			var wtServiceFetchConfig = Instance.remoteConfigService.FetchConfig();
			// Runs when the service fetch ends: it sets the static status before completing the
			// shared token.
			wtServiceFetchConfig.AddEventListener(wt =>
			{
				FetchConfigStatus = wt.Value ? FetchConfigStatus.Success : FetchConfigStatus.Fail;
				wtFetchConfig.SetData(FetchConfigStatus);
				
				if (!wt.Value)
					Debug.LogError("Fail! Fetch config failed.", Instance);
			});
			
			return GetWaitTokenFetchConfig();
		}
		public static WaitToken<FetchConfigStatus> GetWaitTokenFetchConfig()
		{
			if (!CheckInstanceExist()) return null;
			
			return wtFetchConfig;
		}
		public static WaitToken<FetchConfigStatus> GetWaitTokenFetchConfig(float secondsTimeout)
		{
			if (!CheckInstanceExist()) return null;
			
			var waitToken = new WaitToken<FetchConfigStatus>();
			Instance.StartCoroutine(IEHandleFetchConfig());
			
			return waitToken;

			IEnumerator IEHandleFetchConfig()
			{
				var waitForEndOfFrame = new WaitForEndOfFrame();
				var timer = secondsTimeout;
				
				// Polls once per end of frame. If no fetch is running, the loop is skipped and the
				// token completes at once with the current status. For example, a 2-second timeout
				// at 60 fps checks for about 120 frames, then reports Fail_Timeout if the status
				// is still Fetching.
				while (FetchConfigStatus == FetchConfigStatus.Fetching && timer > 0)
				{
					yield return waitForEndOfFrame;
					timer -= Time.deltaTime;
				}
				
				waitToken.SetData(FetchConfigStatus == FetchConfigStatus.Fetching ? FetchConfigStatus.Fail_Timeout : FetchConfigStatus);
			}
		}
		public static T GetValue<T>(string configKey)
		{
			if (!CheckInstanceExist()) return default(T);
			if (CheckServiceNull()) return default(T);
			
			// Service values take priority, and local defaults are only the fallback.
			if (Instance.remoteConfigService.TryGetValue<T>(configKey, out var configValue))
				return configValue;
			
			if (finalConfig.TryGetValue(configKey, out var defaultConfigValue))
				return (T)defaultConfigValue;
			
			Debug.LogError($"Fail! Config key '{configKey}' doesn't exist", Instance);
			return default(T);
		}

		/// <summary>
		/// Writes only to the final lookup, not to defaultConfig, so RemoveDefaultConfig deletes
		/// such keys instead of restoring them. Duplicate keys are refused with an error.
		/// </summary>
		public static bool AddDefaultConfig(string configKey, object defaultConfigValue)
		{
			if (string.IsNullOrEmpty(configKey))
			{
				Debug.LogError("Fail! Config key is null or empty.");
				return false;
			}

			if (defaultConfigValue == null)
			{
				Debug.LogError("Fail! Default config key is null or empty.");
				return false;
			}
			
			if (finalConfig.ContainsKey(configKey))
			{
				Debug.LogError($"Fail! Config key '{configKey}' is exist.");
				return false;
			}
			
			finalConfig.Add(configKey, defaultConfigValue);
			return true;
		}
		
		public static bool RemoveDefaultConfig(string configKey)
		{
			// Keys from a collection are reset to their collection value rather than removed.
			// Other keys are deleted, and the method returns false if the key is absent.
			if (defaultConfig.TryGetValue(configKey, out var defaultValue))
			{
				finalConfig[configKey] = defaultValue;
				return true;
			}
			
			return finalConfig.Remove(configKey);
		}
		
		public static void AddDefaultConfigCollection(Dictionary<string, object> defaultConfigCollection)
		{
			if (defaultConfigCollection == null) return;
			
			foreach (var (k, v) in defaultConfigCollection)
			{
				// Existing collection keys are skipped, and a key already set in the final lookup
				// keeps its value there.
				if (defaultConfig.ContainsKey(k)) continue;
				defaultConfig.Add(k, v);
				
				if (!finalConfig.ContainsKey(k))
					finalConfig.Add(k, v);
			}
		}
		
		public static void SetDefaultConfigCollection(Dictionary<string, object> defaultConfigCollection)
		{
			if (defaultConfigCollection == null) return;
			
			// Unlike the Add variant, this overwrites both dictionaries, replacing values already
			// in the final lookup.
			foreach (var (k, v) in defaultConfigCollection)
			{
				defaultConfig[k] = v;
				finalConfig[k] = v;
			}
		}
	}
}
