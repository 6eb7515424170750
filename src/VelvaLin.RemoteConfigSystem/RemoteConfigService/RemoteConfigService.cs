using UnityEngine;

namespace VelvaLin.RemoteConfigSystem
{
    /// <summary>
    /// Base class quản lí RemoteConfigService.
    /// </summary>
    public abstract class RemoteConfigService : MonoBehaviour
    {
        /// <summary>
        /// Bước khởi tạo RemoteConfigService.
        /// </summary>
        public abstract WaitToken<bool> Initialize();

        /// <summary>
        /// Bước FetchConfig và Activated configs.
        /// </summary>
        public abstract WaitToken<bool> FetchConfig();

        /// <summary>
        /// Lấy Remote Config theo key, phương thức này chỉ được phép gọi sau khi FetchConfig() thành công.
        /// </summary>
        public abstract bool TryGetValue<T>(string configKey, out T configValue);
    }
}
