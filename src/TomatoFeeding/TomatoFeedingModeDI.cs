using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.DataTableSystem.SoTableSystem;
using VelvaLin.SaveGameSystem;

namespace TomatoFeeding
{
    /// <summary>The Feeding mode's levels (table), the level chosen to play next (-1: none), and the highest level unlocked (saved).</summary>
    public static class TomatoFeedingModeDI
    {
        public static int LEVEL_SELECTED = -1;

        public static List<TomatoFeedingLevelRow> LIST_LEVELS => TomatoFeedingLevelTable.Ins.Rows;

        private static SGNode Node => SG.root["tomato_feeding_mode"];

        /// <summary>The index of the highest level the player may play.</summary>
        public static int LEVEL_UNLOCKED
        {
            get => (int)Node["level_unlocked"].GetNumber(0);
            set => Node["level_unlocked"] = value;
        }
    }

    /// <summary>What the game screen opens with: the index of the level to play.</summary>
    public class TomatoFeedingModeInfo
    {
        public int level;

        public static TomatoFeedingModeInfo Create(int level)
        {
            return new TomatoFeedingModeInfo { level = level };
        }
    }

    [Serializable]
    public class TomatoFeedingLevelRow
    {
        public int level;
        public int requestPoint;
        public int maxAngry;
    }

    /// <summary>The levels: points to win and angry marks to lose (Resources "DataTable/TomatoFeedingLevelTable").</summary>
    public class TomatoFeedingLevelTable : SoTableOneId<TomatoFeedingLevelTable, TomatoFeedingLevelRow, int>
    {
        protected override string MainPath => null;

        protected override int GetRowId(TomatoFeedingLevelRow row) => row.level;

        public List<TomatoFeedingLevelRow> Rows => _gameRows;
    }
}
