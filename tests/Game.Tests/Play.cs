using System;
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
            var name = "test-" + ++count;
            SceneManager.Register(name, build);
            SceneManager.LoadNow(name);
        }

        public static void Frames(int n = 1) { for (int i = 0; i < n; i++) Engine.Step(); }
    }
}
