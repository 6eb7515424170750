using VelvaLin.SaveGameSystem;

namespace TomatoJigsaw
{
    /// <summary>The player's data the jigsaw mode reads: its level progress per mode, in the save tree.</summary>
    public static class Player
    {
        public static PlayerLevel Level { get; } = new PlayerLevel();
    }

    /// <summary>Per mode (node "player_level/&lt;mode&gt;"): the level to play and the highest level reached, both from 1.</summary>
    public class PlayerLevel
    {
        private static SGNode ModeNode(string mode) => SG.root["player_level"][mode];

        public ModeLevelData GetCurrentModeData(string mode)
        {
            return new ModeLevelData(ModeNode(mode));
        }

        /// <summary>Sets the level to play, raising the highest level reached if it is higher.</summary>
        public void SetCurrentLevel(string mode, int level)
        {
            SGNode node = ModeNode(mode);
            node.Set("current_level", level);
            if (level > GetCurrentModeData(mode).HighestLevel)
                node.Set("highest_level", level);
        }

        /// <summary>Raises the highest level reached to the level (the current one stays).</summary>
        public void UnlockLevel(string mode, int level)
        {
            if (level > GetCurrentModeData(mode).HighestLevel)
                ModeNode(mode).Set("highest_level", level);
        }

        public void SaveGame()
        {
            VelvaLin.SaveGameSystem.SaveGame.Save();
        }
    }

    public class ModeLevelData
    {
        private readonly SGNode node;

        public ModeLevelData(SGNode node)
        {
            this.node = node;
        }

        public int CurrentLevel => node.Get("current_level", 1);
        public int HighestLevel => node.Get("highest_level", 1);
    }
}
