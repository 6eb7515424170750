// Stand-in for SuperUnityBuild's build settings (SuperUnityBuild.BuildTool, a Unity editor package) with the game config the maker added: read from Resources/SuperUnityBuildSettings.json.
using System;
using UnityEngine;

namespace SuperUnityBuild.BuildTool
{
    public class SuperUnityBuildSettings : ScriptableObject
    {
        public GameConfig gameConfig = new GameConfig();
    }

    [Serializable]
    public class GameConfig
    {
        public string key;
        public string packageName;
    }

    public static class BuildTools
    {
        /// <summary>The settings asset at Resources/<type name>, or empty settings.</summary>
        public static T GetInstance<T>() where T : ScriptableObject
        {
            return Resources.Load<T>(typeof(T).Name) ?? ScriptableObject.CreateInstance<T>();
        }
    }
}
