using System;
using System.Collections.Generic;
using UnityEngine;

namespace TomatoJigsaw
{
    /// <summary>The jigsaw levels (Resources "TomatoJigsaw/JigsawLevels"): each a board of rows × columns cells, one piece per cell.</summary>
    public class JigsawLevelConfig : ScriptableObject
    {
        public List<JigsawLevel> levels = new List<JigsawLevel>();

        /// <summary>The level's board (levels count from 1; past the last one, the last one again).</summary>
        public JigsawLevel GetLevel(int level)
        {
            return levels[Mathf.Clamp(level - 1, 0, levels.Count - 1)];
        }
    }

    [Serializable]
    public class JigsawLevel
    {
        public int rows;
        public int columns;
    }
}
