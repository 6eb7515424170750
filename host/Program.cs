/*
 * Runs a scripted session. Main reads option pairs, sets up the player through Start and then
 * reads standard input one line at a time. Each line is echoed with "> " and handed to one shared
 * Player until quit or end of input, and then the engine quits.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>Does the Unity player's part: registers the scenes, loads the first one and plays typed commands.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = null, data = null;
            int seed = 0;
            // Options are read in pairs, so a trailing option with no value is ignored and an
            // unknown option exits with code 2.
            for (int i = 0; i + 1 < args.Length; i += 2)
                switch (args[i])
                {
                    case "--scene": scene = args[i + 1]; break;
                    case "--seed": seed = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    default: Console.Error.WriteLine($"unknown option {args[i]}"); return 2;
                }
            Start(scene, seed, data);
            var player = new Player();
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                Console.Out.WriteLine("> " + line);
                if (!player.Run(line)) break;
            }
            Engine.Quit();
            return 0;
        }

        /// <summary>Sets up the player (data folder, seed, scenes) and loads the first scene.</summary>
        public static void Start(string scene = null, int seed = 0, string data = null)
        {
            // Made absolute so that relative paths do not depend on the working directory later.
            if (data != null) Application.persistentDataPath = Path.GetFullPath(data);
            UnityEngine.Random.InitState(seed);
            Scenes.RegisterAll();
            // Falls back to Scenes.First, and no scene is loaded if both are null.
            if ((scene ?? Scenes.First) is string first) SceneManager.LoadNow(first);
            Engine.Step();
        }
    }
}
