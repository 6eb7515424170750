using UnityEngine;

namespace VelvaLin.RemoteConfigSystem
{
	public abstract class RemoteConfigService : MonoBehaviour
	{
		public abstract WaitToken<bool> Initialize();
		public abstract WaitToken<bool> FetchConfig();
		public abstract bool TryGetValue<T>(string configKey, out T configValue);
	}
}
