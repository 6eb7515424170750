using UnityEngine;
using VelvaLin.RemoteConfigSystem;
using VelvaLin.RemoteConfigSystem.Example;
using VelvaLin.RemoteConfigSystem.RemoteConfigServices;

namespace Host
{
    /// <summary>The remote config demo: a RemoteConfigManager on Firebase Remote Config (values from Resources/FirebaseRemoteConfig.json) and TestRemoteConfigSystem, which reads values before and after fetching.</summary>
    public static class TestRemoteConfigSystemScene
    {
        public const string Name = "TestRemoteConfigSystem";

        public static void Build()
        {
            RemoteConfig(false);
            Host.Build.Add<TestRemoteConfigSystem>("TestRemoteConfigSystem");
        }

        /// <summary>The remote config prefab: the manager with its Firebase service.</summary>
        public static RemoteConfigManager RemoteConfig(bool autoFetchConfig)
        {
            var go = Host.Build.Object("RemoteConfig");
            var service = go.AddComponent<FirebaseRemoteConfigService>();
            var manager = go.AddComponent<RemoteConfigManager>();
            Host.Build.Set(manager, "remoteConfigService", service);
            Host.Build.Set(manager, "autoFetchConfig", autoFetchConfig);
            return manager;
        }
    }
}
