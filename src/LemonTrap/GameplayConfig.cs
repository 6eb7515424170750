using UnityEngine;

namespace LemonTrap
{
    /// <summary>The Trap game's settings, Resources "GameplayConfig".</summary>
    public class GameplayConfig : ScriptableObject
    {
        private static GameplayConfig ins;

        public static GameplayConfig instance => ins != null ? ins : ins = Resources.Load<GameplayConfig>("GameplayConfig");

        /// <summary>Seconds between two checks for a new trap.</summary>
        public float trapTimeAppear = 0.7f;
    }
}
