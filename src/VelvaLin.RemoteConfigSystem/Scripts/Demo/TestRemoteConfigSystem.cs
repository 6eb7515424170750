/*
 * Registers default config values in Awake, then runs a coroutine that reads values before and
 * after fetching remote config, removes one default and fetches again. Defaults are added in Awake
 * so they exist before Start's coroutine reads them. The run stops early if the first fetch does
 * not succeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.RemoteConfigSystem;

namespace VelvaLin.RemoteConfigSystem.Example
{
	public class TestRemoteConfigSystem : MonoBehaviour
	{
		private void Awake()
		{
			var configCollection = new Dictionary<string, object>()
			{
				{"NewValue3", "3"},
				{"NewValue4", "4"},
				{"NewValue5", "5"},
			};
			
			RemoteConfigManager.AddDefaultConfig("NewValue1", "1");
			RemoteConfigManager.AddDefaultConfig("NewValue2", "2");
			RemoteConfigManager.AddDefaultConfigCollection(configCollection);
		}
		
		private void Start()
		{
			StartCoroutine(Timeline());
		}

		private IEnumerator Timeline()
		{
			// StringKey1 is not registered as a default here, so it resolves only if the service
			// holds it; otherwise GetValue logs an error and returns null.
			Debug.Log($"[BEFORE FETCH] Value: {RemoteConfigManager.GetValue<string>("StringKey1")}");
			Debug.Log($"[BEFORE FETCH] Value 1: {RemoteConfigManager.GetValue<string>("NewValue1")}");

			Debug.Log("Trying to fetch config...");
			yield return RemoteConfigManager.FetchConfig();
			
			if (RemoteConfigManager.FetchConfigStatus != FetchConfigStatus.Success)
				yield break;
				
			Debug.Log($"[AFTER FETCH] Value: {RemoteConfigManager.GetValue<string>("StringKey1")}");
			Debug.Log($"[AFTER FETCH] Value 1: {RemoteConfigManager.GetValue<string>("NewValue1")}");
			
			Debug.Log("Remove Default Config and fetch");
			// NewValue1 was added singly, not in a collection, so removal deletes it and later
			// reads depend on the fetched config alone.
			RemoteConfigManager.RemoveDefaultConfig("NewValue1");
			
			yield return RemoteConfigManager.FetchConfig();
			
			Debug.Log($"[AFTER FETCH] Value 1: {RemoteConfigManager.GetValue<string>("NewValue1")}");
		}
	}
}
