// Stand-in for UnityEngine.Resources (Unity engine; not available off Unity): assets the host registered, else Resources/<path>.json filled by JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The host registers a prefab or asset under its Resources path.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out var a) && type.IsInstanceOfType(a) && a) return a;
            var file = Path.Combine(Folder, path + ".json");
            if (File.Exists(file))
            {
                if (type == typeof(TextAsset)) return assets[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    var so = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                    so.name = Path.GetFileName(path);
                    return assets[path] = so;
                }
            }
            // When nothing is found, a missing sprite or texture path gives a blank placeholder
            // here, while Unity's Resources.Load returns null.
            if (type == typeof(Sprite)) return assets[path] = Sprite.Blank(Path.GetFileName(path));
            if (type == typeof(Texture2D) || type == typeof(Texture)) return assets[path] = new Texture2D(100, 100) { name = Path.GetFileName(path) };
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            var prefix = path.Length == 0 ? "" : path.TrimEnd('/') + "/";
            var names = assets.Keys.Where(k => k.StartsWith(prefix)).ToList();
            var dir = Path.Combine(Folder, path);
            if (Directory.Exists(dir))
                names.AddRange(Directory.GetFiles(dir, "*.json").Select(f => prefix + Path.GetFileNameWithoutExtension(f)));
            return names.Distinct().Select(n => Load(n, type)).Where(o => o != null).ToArray();
        }
        /// <summary>
        /// Does nothing and returns nothing; Unity's version returns an AsyncOperation and frees
        /// unreferenced assets.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
