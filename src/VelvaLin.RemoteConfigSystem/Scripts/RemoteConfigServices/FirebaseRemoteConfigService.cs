/*
 * Exposes Firebase Remote Config through the RemoteConfigService API. Initialize and FetchConfig
 * return WaitTokens that get their value later: Initialize maps the Firebase init status to a
 * bool, while FetchConfig runs a coroutine that waits for Firebase, fetches, activates and reports
 * the outcome. TryGetValue reads activated values by key and converts their string form to the
 * requested type.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Firebase.RemoteConfig;
using UnityEngine;
using VelvaLin.FirebaseSystem;

namespace VelvaLin.RemoteConfigSystem.RemoteConfigServices
{
	public class FirebaseRemoteConfigService : RemoteConfigService
	{
		/// <summary>
		/// Cache expiry for fetches; only a positive value is passed to FetchAsync.
		/// </summary>
		[SerializeField] private long expiredMinutes;
		public override WaitToken<bool> Initialize()
		{
			var wtInit = new WaitToken<bool>();
			var wtFirebaseInit = FirebaseManager.Initialize();
			wtFirebaseInit.AddEventListener(wt => wtInit.SetData(wt.Value == FirebaseSystem.InitStatus.Completed));

			return wtInit;
		}
		public override WaitToken<bool> FetchConfig()
		{
			var waitToken = new WaitToken<bool>();
			StartCoroutine(Timeline(waitToken));
			
			return waitToken;
		}
		private IEnumerator Timeline(WaitToken<bool> waitToken)
		{
			yield return FirebaseManager.Initialize();
			
			if (!FirebaseManager.CheckInitSuccess())
			{
				waitToken.SetData(false);
				yield break;
			}
			
			Task fetchTask;
			if (expiredMinutes > 0)
			{
				var expired = TimeSpan.FromMinutes(expiredMinutes);
				fetchTask = FirebaseRemoteConfig.DefaultInstance.FetchAsync(expired);
			}
			else
			{
				fetchTask = FirebaseRemoteConfig.DefaultInstance.FetchAsync();
			}
			
			// Polls in real time, so a zero timeScale cannot stall the wait.
			var waitForSeconds = new WaitForSecondsRealtime(.5f);
			while (!fetchTask.IsCompleted)
				yield return waitForSeconds;
			
			var activateTask = FirebaseRemoteConfig.DefaultInstance.ActivateAsync();
			while (!activateTask.IsCompleted)
				yield return waitForSeconds;
			
			// Only the activation task's state and result decide the reported value.
			if (activateTask.IsFaulted || activateTask.IsCanceled || !activateTask.Result)
			{
				waitToken.SetData(false);
				yield break;
			}
	
			waitToken.SetData(true);
		}
		
		public override bool TryGetValue<T>(string configKey, out T configValue)
		{
			configValue = default;
			
			if (!FirebaseManager.CheckInitSuccess())
			{
				return false;
			}

			var remoteConfig = FirebaseRemoteConfig.DefaultInstance;
			if (!remoteConfig.Keys.Any(k => k == configKey))
			{
				return false;
			}

			var stringValue = remoteConfig.GetValue(configKey).StringValue;
			try
			{
				// "1.5" to double gives 1.5 under any device locale; "abc" to int throws
				// FormatException, so false is returned.
				configValue = (T)Convert.ChangeType(stringValue, typeof(T), CultureInfo.InvariantCulture);
			}
			catch (SystemException)
			{
				return false;
			}
			return true;
		}
	}
}
