using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class ToolBox
{
    /// <summary>Runs the action on every scene loaded while the owner lives.</summary>
    public static void AddSceneLoadedAction(GameObject owner, Action<Scene> action)
    {
        Action<Scene, LoadSceneMode> onLoaded = null;
        onLoaded = (scene, mode) =>
        {
            if (owner == null)
                SceneManager.sceneLoaded -= onLoaded;
            else
                action(scene);
        };
        SceneManager.sceneLoaded += onLoaded;
    }
}
