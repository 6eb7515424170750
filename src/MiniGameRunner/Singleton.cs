using UnityEngine;

namespace MiniGameRunner
{
    /// <summary>The scene's one object of type T, or null when there is none.</summary>
    public static class Singleton<T> where T : Object
    {
        public static T Instance => Object.FindObjectOfType<T>();
    }
}
