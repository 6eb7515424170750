using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Plays scenes as the host does: loads one built in code and runs frames.</summary>
    public static class Play
    {
        static int count;

        /// <summary>Loads a fresh scene built by the given code (messages held back until it is built, as in a scene load).</summary>
        public static void Scene(Action build)
        {
            // A new name per call keeps each registration apart from an earlier test's scene.
            var name = "test-" + ++count;
            SceneManager.Register(name, build);
            SceneManager.LoadNow(name);
        }

        public static void Frames(int n = 1) { for (int i = 0; i < n; i++) Engine.Step(); }

        /// <summary>A new start of the program: nothing kept from an earlier test's scenes, every scene registered.</summary>
        public static void Restart()
        {
            // DestroyImmediate removes the roots now, before the next scene loads, not at the end
            // of a frame.
            foreach (var root in Engine.Roots) UnityEngine.Object.DestroyImmediate(root);
            // A test may leave the time scale changed, and later tests step at the normal rate.
            Time.timeScale = 1f;
            Host.Scenes.RegisterAll();
        }

        /// <summary>Runs a test as a first start of the program (Restart, and a fresh --data folder: new save tree and PlayerPrefs), then goes back to the usual data.</summary>
        public static void WithFreshData(Action test)
        {
            Restart();
            string previous = Application.persistentDataPath;
            // A unique temp folder per run means nothing is shared with the usual data or another
            // run.
            string dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
            try
            {
                Application.persistentDataPath = dir;
                // Init runs after the path changes, so the save tree loads from the empty folder.
                VelvaLin.SaveGameSystem.SaveGame.Init();
                test();
            }
            finally
            {
                // Restoring the path before Init reloads the usual data. Being in finally, this
                // happens even when the test fails.
                Application.persistentDataPath = previous;
                VelvaLin.SaveGameSystem.SaveGame.Init();
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
