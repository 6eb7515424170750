using UnityEngine;

namespace VelvaLin.SaveGameSystem
{
    /// <summary>Values by key directly under the save tree's root.</summary>
    public static class SaveGameApi
    {
        public static void Load<T>(out T value, string key, T defaultValue = default) => value = SG.root.Get(key, defaultValue);

        public static bool HasKey(string key) => SG.root.FindChildNodeOrNull(key)?.data != null;

        public static void Save<T>(T value, string key) => SG.root.Set(key, value);

        /// <summary>Writes the tree to PlayerPrefs and PlayerPrefs to disk now.</summary>
        public static void Flush()
        {
            SaveGame.Save();
            PlayerPrefs.Save();
        }
    }
}
