using UnityEngine;

namespace Lemon
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        // 인스턴스 접근할 때 필요한 lock 오브젝트 생성
        private static object _lock = new object();
        // 인스턴스 변수
        private static T _instance;
        private static bool applicationIsQuitting = false;
        /// 인스턴스 읽기 전용 프로퍼티
        public static T Instance         {
            get         {
                if (applicationIsQuitting) return null;
                lock (_lock)
                {
                    if (_instance == null) _instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                    return _instance;
                }
            }
        }
        protected virtual void OnApplicationQuit() { applicationIsQuitting = true; }
        // 소멸자, 이 객체가 메모리에서 삭제되고 있다는 것을 알려줌
        protected virtual void OnDestroy() { if (_instance == this) _instance = null; }
    }
}
