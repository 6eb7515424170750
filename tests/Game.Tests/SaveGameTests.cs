/*
 * Checks the save system: values written through SG.root indexers, node paths, typed Set and Get,
 * and SaveGameApi must survive Engine.Quit followed by a new start on the same folder. Missing
 * keys must read as defaults, and every access form must reach one shared node per key. Each test
 * runs inside WithData, which points Application.persistentDataPath at a fresh temporary folder,
 * re-runs SaveGame.Init, and in a finally block restores the previous folder and deletes the new
 * one. The last test checks the frame rate chosen by FrameRateOptimizer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using VelvaLin.SaveGameSystem;
using Xunit;

namespace Game.Tests
{
    public class SaveGameTests
    {
        /// <summary>
        /// Used to check that an enum value survives a save and reload. None is the default passed
        /// to Get.
        /// </summary>
        public enum Status { None, Accepted }

        /// <summary>
        /// Object value with public fields, stored both as a node value and through SaveGameApi.
        /// </summary>
        [Serializable]
        public class Item
        {
            public string id;
            public int amount;
        }

        /// <summary>Runs the test on a fresh --data folder, then goes back to the usual one.</summary>
        static void WithData(Action<string> test)
        {
            string previous = Application.persistentDataPath;
            // The Guid in "N" form gives each run a folder of its own, so tests never share save
            // files.
            string dir = Path.Combine(Path.GetTempPath(), "sg-" + Guid.NewGuid().ToString("N"));
            try
            {
                NewStart(dir);
                test(dir);
            }
            finally
            {
                // The previous folder is restored before the deletion, so the save system no
                // longer points at the folder being removed.
                NewStart(previous);
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        /// <summary>A new run of the game on the folder: PlayerPrefs read from disk, then SaveGame.Init as BootGame does.</summary>
        static void NewStart(string dir)
        {
            Application.persistentDataPath = dir;
            // The path has to be set before Init, because Init reads PlayerPrefs and the save tree
            // from that folder.
            SaveGame.Init();
        }

        [Fact]
        public void Values_saved_are_read_back_after_quit_and_a_new_start()
        {
            WithData(dir =>
            {
                // An empty folder counts as a first play. After a restart on the same folder it no
                // longer does.
                Assert.True(SG.IsFirstPlay);
                SG.root["setting"]["haptic"] = true;
                SG.root["tracking"]["win"]["LemonTrap"] = 3;
                DateTime opened = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Local);
                SG.root["openGame"]["lastTimeOpenGame"] = opened;
                SG.GetNode("gdpr").Set("gdprStatus", Status.Accepted);
                SaveGame.GetNode("lemonInvadersMode").Set("speedUp", 1.25f);
                SaveGameApi.Save(new Item { id = "knife", amount = 4 }, "item");

                Engine.Quit();
                // Quit followed by a new start on the same folder makes the later reads come from
                // disk instead of from memory.
                NewStart(dir);

                Assert.False(SG.IsFirstPlay);
                Assert.True((bool)SG.root["setting"]["haptic"].data);
                Assert.Equal(3, (int)SG.root["tracking"]["win"]["LemonTrap"]);
                // DateTime equality compares ticks only, so this checks the stored time and not
                // its Kind.
                Assert.Equal(opened, (DateTime)SG.root["openGame"]["lastTimeOpenGame"]);
                Assert.Equal(Status.Accepted, SG.GetNode("gdpr").Get("gdprStatus", Status.None));
                Assert.Equal(1.25f, SaveGame.GetNode("lemonInvadersMode").Get<float>("speedUp", 0));
                SaveGameApi.Load(out Item item, "item");
                Assert.Equal(("knife", 4), (item.id, item.amount));
            });
        }

        [Fact]
        public void A_missing_key_reads_as_its_default()
        {
            WithData(dir =>
            {
                SGNode node = SG.GetNode("missing");
                Assert.Equal(0, (int)node["count"]);
                Assert.False((bool)node["flag"]);
                // A missing time reads as DateTime.MinValue.
                Assert.Equal(new DateTime(1, 1, 1), (DateTime)node["time"]);
                Assert.Equal(7, node.Get("level", 7));
                Assert.True(node.GetBool("firstPlay", true));
                Assert.Equal(-1f, node.GetNodeValue_float("volume", -1));
                Assert.Equal(5d, node["amount"].GetNumber(5));
                Assert.False(node["amount"].TryGet(out float _));
                SaveGameApi.Load(out int round, "round", 2);
                SaveGameApi.Load(out Item item, "item");
                Assert.Equal((2, null), (round, item));
                // Loading with a default does not create the key.
                Assert.False(SaveGameApi.HasKey("round"));
                Assert.Null(node.FindNodeOrNull("nowhere"));
                Assert.Null(node.FindChildNodeOrNull("nowhere"));
            });
        }

        [Fact]
        public void Access_forms_share_one_node_per_key_and_convert_its_value()
        {
            WithData(dir =>
            {
                SGNode mode = SaveGame.GetRoot.GetChild("lemonIQMode");
                Assert.Same(mode, SG.root["lemonIQMode"]);
                Assert.Same(mode["a"]["b"], SG.GetNode("lemonIQMode", "a", "b"));
                // GetSubNode and SetNode return the same existing child.
                Assert.Same(mode.GetSubNode("a"), mode.SetNode("a"));

                // GetOrAddNode: the default only when the node has no value; value writes through.
                SGNode<int> help = mode.GetOrAddNode("FiftyFifty", 3);
                help.value--;
                // The default of 3 is ignored, because the node already holds 2 after the
                // decrement.
                Assert.Equal(2, mode.GetOrAddNode("FiftyFifty", 3).value);
                mode.SetValue("FiftyFifty", 9);
                Assert.Equal(9, help.value);

                // An int stored reads as a float and a number; a set value replaces the old one.
                mode.Set("speed", 2);
                Assert.Equal(2f, mode.Get<float>("speed", 0));
                mode["speed"].Cache(4.5f);
                // Cache replaces the stored 2 with 4.5.
                Assert.Equal(4.5d, mode["speed"].GetNumber(0));

                // Children keep their order; searches and projections go over them.
                SGNode wins = SG.root["wins"];
                wins["a"] = 1;
                wins["b"] = 4;
                wins["c"] = 2;
                // 1 + 4 + 2 = 7.
                Assert.Equal(7, wins.childsNode.Sum(c => (int)c.GetNumber(0)));
                Assert.Equal(new[] { 1, 4, 2 }, wins.GetChildList().Select(c => (int)c));
                // FindChildNode returns the first child that matches, here "b" with 4.
                Assert.Same(wins["b"], wins.FindChildNode(c => (int)c > 3));
                Assert.Null(wins.FindChildNode(c => (int)c > 9));
                Assert.Equal(7, wins.FindNode(c => c.Get<int>()).Sum());

                // An object value is one instance: a change to it is what gets saved.
                SGNode bag = SG.GetNode("inventory", "knife");
                bag.Set("0", new Item { id = "knife", amount = 1 });
                // The change goes to the stored instance itself, so no further Set is needed
                // before the quit.
                bag["0"].Get<Item>().amount = 5;
                Engine.Quit();
                NewStart(dir);
                Assert.Equal(5, SG.GetNode("inventory", "knife", "0").Get<Item>().amount);
                Assert.Same(SG.GetNode("inventory", "knife", "0").Get<Item>(), SG.GetNode("inventory", "knife", "0").Get<Item>());

                // GetJsonNode over a plain child of its key: one child, its values kept and written through.
                var obj = new SGJsonNode();
                obj.GetNode("amount").Set("value", 5);
                obj.GetJsonNode("amount").Set("type", 2);
                // GetJsonNode reuses the plain child made by GetNode, so both values land on one
                // child and the count stays 1.
                Assert.Equal((5, 2, 1), (obj.GetJsonNode("amount").Get("value", 0), obj["amount"].Get("type", 0), obj.childsNode.Count()));

                // Utils.Time: seconds since 1970-01-01 UTC.
                Assert.Equal(86430L, VelvaLin.SaveGameSystem.Utils.Time.ConvertToSecondsSince1970(new DateTime(1970, 1, 2, 0, 0, 30, DateTimeKind.Utc)));
            });
        }

        // issue 33: the frame rate is the listed rate the display reaches (the stand-in's 60 Hz), not the one below it
        [Fact]
        public void FrameRateOptimizer_targets_the_displays_listed_rate()
        {
            int width = Screen.width, height = Screen.height;
            VelvaLin.Utilities.FrameRateOptimizer.Optimize();
            Screen.SetResolution(width, height, true);
            Assert.Equal(60, Application.targetFrameRate);
            // Resets the rate to -1, Unity's value for the platform default, so later tests do not
            // inherit the cap.
            Application.targetFrameRate = -1;
        }
    }
}
