/*
 * Registers every scene name with the method that builds it, so SceneManager can build any of them
 * by name. RegisterAll guards itself with a static flag, and First names the scene to start with,
 * which is the boot scene.
 */
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>Every scene the host can load, each built in code by its builder.</summary>
    public static class Scenes
    {
        /// <summary>
        /// This is a writable static field, unlike the scenes' Name constants, and it starts as
        /// BootScene.Name.
        /// </summary>
        public static string First = BootScene.Name;
        static bool registered;

        public static void RegisterAll()
        {
            // Only the first call registers anything, and later calls return at once. Each name is
            // therefore registered once while the flag stays set, however often RegisterAll is
            // called.
            if (registered) return;
            registered = true;
            // Each line pairs a scene's Name with its Build method; a new scene needs its own line
            // here.
            SceneManager.Register(BootScene.Name, BootScene.Build);
            SceneManager.Register(HomeScene.Name, HomeScene.Build);
            SceneManager.Register(TomatoFeedingScene.Name, TomatoFeedingScene.Build);
            SceneManager.Register(TomatoCrazyScene.Name, TomatoCrazyScene.Build);
            SceneManager.Register(TomatoJigsawScene.Name, TomatoJigsawScene.Build);
            SceneManager.Register(LemonIQTestScene.Name, LemonIQTestScene.Build);
            SceneManager.Register(LemonTrapScene.Name, LemonTrapScene.Build);
            SceneManager.Register(LemonInvadersScene.Name, LemonInvadersScene.Build);
            SceneManager.Register(TestFsmSystem2Scene.Name, TestFsmSystem2Scene.Build);
            SceneManager.Register(TestPoolSystemScene.Name, TestPoolSystemScene.Build);
            SceneManager.Register(TestProgressorScene.Name, TestProgressorScene.Build);
            SceneManager.Register(TestTabsScene.Name, TestTabsScene.Build);
            SceneManager.Register(TestGroupButtonScene.Name, TestGroupButtonScene.Build);
            SceneManager.Register(TestAudioSystemScene.Name, TestAudioSystemScene.Build);
            SceneManager.Register(TestWindowSystemScene.Name, TestWindowSystemScene.Build);
            SceneManager.Register(TestMoneyDisplayerScene.Name, TestMoneyDisplayerScene.Build);
            SceneManager.Register(TestGameItemSystemScene.Name, TestGameItemSystemScene.Build);
            SceneManager.Register(GdprScene.Name, GdprScene.Build);
            SceneManager.Register(TestEmissionAndFlyEffectScene.Name, TestEmissionAndFlyEffectScene.Build);
            SceneManager.Register(TestRemoteConfigSystemScene.Name, TestRemoteConfigSystemScene.Build);
        }
    }
}
