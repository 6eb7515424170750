using System.Collections;
using VelvaLin.FirebaseSystem;
using VelvaLin.RemoteConfigSystem;

namespace VelvaLin.AnalyticsSystem
{
    /// <summary>Starts Firebase, then fetches the remote config (waiting at most fetchTimeout seconds); initialized once both are over.</summary>
    public class FirebaseInitializer
    {
        public static bool initialized;

        private const float fetchTimeout = 5f;

        public void Init()
        {
            MonoManager.Instance.StartCoroutine(IEInit());
        }

        private IEnumerator IEInit()
        {
            yield return FirebaseManager.Initialize();
            RemoteConfigManager.FetchConfig();
            yield return RemoteConfigManager.GetWaitTokenFetchConfig(fetchTimeout);
            initialized = true;
        }
    }
}
