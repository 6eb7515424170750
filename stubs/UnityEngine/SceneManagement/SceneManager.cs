// Stand-in for UnityEngine.SceneManagement (Unity engine; not available off Unity): scenes are loaded by name through builders that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly int handle;
        internal Scene(int handle) => this.handle = handle;
        public string name => SceneManager.loaded.TryGetValue(handle, out var n) ? n : handle == Engine.DontDestroyScene ? "DontDestroyOnLoad" : null;
        public int buildIndex => SceneManager.builders.Keys.ToList().IndexOf(name);
        public bool isLoaded => SceneManager.loaded.ContainsKey(handle);
        public bool IsValid() => handle != 0;
        public GameObject[] GetRootGameObjects() { int h = handle; return Engine.Roots.Where(r => r.sceneHandle == h).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly Dictionary<int, string> loaded = new Dictionary<int, string>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static int nextHandle = 1;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static int sceneCount => loaded.Count;
        public static int sceneCountInBuildSettings => builders.Count;

        /// <summary>The host registers a builder per scene name; its order is the build index.</summary>
        public static void Register(string name, Action build) => builders[name] = build;
        public static Scene GetActiveScene() => new Scene(Engine.ActiveSceneHandle);
        public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(p => p.Value == name).Key);
        public static Scene GetSceneAt(int index) => new Scene(loaded.Keys.ElementAt(index));
        public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; Engine.ActiveSceneHandle = scene.handle; return true; }

        static bool Known(string name)
        {
            if (name != null && builders.ContainsKey(name)) return true;
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
            return false;
        }
        static string NameOf(int index) => index >= 0 && index < builders.Count ? builders.Keys.ElementAt(index) : $"#{index}";

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Known(sceneName)) pending.Add((sceneName, mode, null));
        }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Known(sceneName)) return null;
            var op = new AsyncOperation();
            pending.Add((sceneName, mode, op));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            var s = GetSceneByName(sceneName);
            // The scene is unloaded at once and the returned operation is already complete, even
            // when no loaded scene has that name; Unity unloads over later frames.
            if (s.isLoaded) Unload(s.handle);
            op.Complete();
            return op;
        }

        /// <summary>Loads a scene now (the host's first scene).</summary>
        public static void LoadNow(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Known(name)) return;
            if (mode == LoadSceneMode.Single) foreach (var h in loaded.Keys.ToList()) Unload(h);
            int handle = nextHandle++;
            loaded[handle] = name;
            int previous = Engine.ActiveSceneHandle;
            Engine.ActiveSceneHandle = handle;
            Engine.Build(builders[name]);
            if (mode == LoadSceneMode.Additive) Engine.ActiveSceneHandle = previous;
            Time.LevelLoaded();
            sceneLoaded?.Invoke(new Scene(handle), mode);
        }
        static void Unload(int handle)
        {
            Engine.UnloadScene(handle);
            loaded.Remove(handle);
            sceneUnloaded?.Invoke(new Scene(handle));
        }

        /// <summary>Called at the end of each frame: a plain load completes in the next frame; an async one advances its progress each frame to 0.9, then activates when allowed.</summary>
        internal static void ProcessPending()
        {
            foreach (var p in pending.ToList())
            {
                if (p.op != null)
                {
                    if (p.op.progress < 0.9f) { p.op.progress = Math.Min(0.9f, p.op.progress + 0.1f); continue; }
                    if (!p.op.allowSceneActivation) continue;
                }
                pending.Remove(p);
                LoadNow(p.name, p.mode);
                p.op?.Complete();
            }
        }
    }
}
