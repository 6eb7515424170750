/*
 * Holds Lemon Invaders settings as a ScriptableObject asset made from the editor's Create menu:
 * wave table, intro text, base move speed and booster values, set in the Inspector and read
 * through properties.
 */
using LemonInvaders.GameDataTable;
using System.Collections.Generic;
using UnityEngine;
using static LemonInvaders.GameDataTable.LemonInvaderWaveRow;

namespace LemonInvaders
{
    [CreateAssetMenu]
    public class LemonInvadersResource : ScriptableObject
    {
        [SerializeField] LemonInvaderWaveTable lemonInvaderWaveTable;
        [SerializeField] string introduceText;

        [SerializeField] float speedMoveBase = 0.1f;

        [Header("Booster")]
        [SerializeField] int slowTimeBooster;
        [SerializeField] int upgradeTimeBooster;

        public string IntroduceText => introduceText;
        public LemonInvaderWaveTable LemonInvaderWaveTable => lemonInvaderWaveTable;
        public int SlowTimeBooster => slowTimeBooster;
        public int UpgradeTimeBooster => upgradeTimeBooster;
        /// <summary>
        /// Writing this changes the shared asset instance, so every object reading this asset sees
        /// the new speed.
        /// </summary>
        public float MoveBaseSpeed { get => speedMoveBase; set => speedMoveBase = value; }

        public List<int> ListIDEnemyCurrentWave()
        {
            return null;
        }
    }
}
