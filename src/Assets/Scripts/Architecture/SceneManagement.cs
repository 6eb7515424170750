using VelvaLin.SceneTransitionerSystem;

/// <summary>Scene loading behind the loading screen: the default SceneTransitioner.</summary>
public static class SceneManagement
{
    public static void LoadSceneAndLoadingScreen(string sceneName)
    {
        // The name is handed on as given. Nothing here checks it.
        SceneTransitioner.Default.LoadScene(sceneName);
    }
}
