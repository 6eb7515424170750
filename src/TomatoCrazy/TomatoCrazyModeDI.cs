/*
 * Keeps mode progress in the save tree under a single mode node: a first-play flag and, for each
 * level number, a completed flag. levelSelected is a plain static and is not saved.
 * MaxLevelCanPlay unlocks one level past the completed count, capped at MAX_LEVEL.
 */
using VelvaLin.SaveGameSystem;
using UnityEngine;

namespace TomatoCrazy
{
    //DI là data injection, là class chủ để cấu hình data của game tomato crazy mode
    public static class TomatoCrazyModeDI
    {
        private const string tomatoCrazyMode_key = "tomatoCrazyMode";
        private const string checkFirstPlay_key = "checkFirstPlay";
        private const string listLevelData_key = "listLevelData";
        private const string isCompleted_key = "isCompleted";

        private static SGNode TomatoCrazyModeNode => SaveGame.GetRoot.GetChild(tomatoCrazyMode_key);
        private static SGNode ListLevelDataNode => TomatoCrazyModeNode.GetChild(listLevelData_key);
        
        public static bool FirstPlay
        {
            // Returns true until something stores false.
            get => TomatoCrazyModeNode.GetBool(checkFirstPlay_key, true);

            set => TomatoCrazyModeNode.SetBool(checkFirstPlay_key, value);
        }

        public static bool IsLevelCompleted(int level)
        {
            bool check = ListLevelDataNode.GetChild(level.ToString())
                                                          .GetBool(isCompleted_key, false);
            Debug.Log($"Level {level} {(check == true ? "has been completed!" : "hasn't been completed!")}");
            return check;
        }
        
        public static void SetLevelCompleted(int level)
        {
            ListLevelDataNode.GetChild(level.ToString()).SetBool(isCompleted_key, true);
        }
        
        public const int MAX_LEVEL = 3;

        public static int levelSelected = 0;

        public static void IncreaseLevelSelected()
        {
            // Pre-increments, then caps: 2 becomes 3, and 3 stays 3.
            levelSelected = Mathf.Min(++levelSelected, MAX_LEVEL);
        }
        
        public static int MaxLevelCompleted
        {
            get
            {
                // Counts completed level nodes instead of finding the highest number, so
                // completing only level 2 gives 1.
                var listLevel = ListLevelDataNode.GetChildList();
                int count = 0;
                
                for (int i = 0; i < listLevel.Length; i++)
                {
                    var level = listLevel[i];
                    if (level.GetBool(isCompleted_key, false))
                        count++;
                }

                return count;
            }
        }

        /// <summary>
        /// Zero completed levels allow level 1; three or more allow level 3.
        /// </summary>
        public static int MaxLevelCanPlay => Mathf.Min(MAX_LEVEL, MaxLevelCompleted + 1);
    }
}
