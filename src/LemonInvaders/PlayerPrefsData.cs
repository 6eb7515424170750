using VelvaLin.SaveGameSystem;

namespace LemonInvaders
{
    /// <summary>The Invaders progress, kept in the save tree beside LemonInvadersDI's data.</summary>
    public static class PlayerPrefsData
    {
        /// <summary>The highest wave won (0 before the first win); the next wave played is the one after it.</summary>
        public static int invaderHighestWave
        {
            get { return SaveGame.GetNode("lemonInvadersMode").Get<int>("invaderHighestWave", 0); }
            set { SaveGame.GetNode("lemonInvadersMode").Set("invaderHighestWave", value); }
        }
    }
}
