using System.Collections.Generic;
using UnityEngine;

namespace LemonInvaders.UI
{
    /// <summary>The wave's set-up: the player, the stones spawner, the enemies a wave row sets and how each enters.</summary>
    public partial class LemonInvadersManager
    {
        [SerializeField] private PlayerInvadersBase player;
        [SerializeField] private FlashingStonesSpawner flashingStonesSpawner;

        public static LemonInvadersManager Instance => (LemonInvadersManager)instance;

        /// <summary>The row of the wave being played.</summary>
        public GameDataTable.LemonInvaderWaveRow WaveCurrent => currentRowData;

        /// <summary>The share of their speed the enemies move at (the slow booster lowers it for a while).</summary>
        public float EnemySpeedScale { get; set; } = 1f;

        /// <summary>The wave begins: its enemies are drawn from the row, the player gets the row's knives, the wave number shows.</summary>
        private void StartWave()
        {
            base.StartGame();
            // Cleared before the new levels are drawn, so counts from the last wave do not carry
            // over.
            allEnemyLive.Clear();
            enemyDieCount = 0;
            enemyLevels = EnemyLevels(currentRowData);
            knifePick.SetData();
            DoTextScale(waveText, "Wave " + currentRowData.WaveId);
        }

        /// <summary>The levels of the wave's enemies in the order they come: between min and max of each of the row's three kinds
        /// (levels 1 to 3) in random order, and the row's boss (its level) halfway.</summary>
        private static List<int> EnemyLevels(GameDataTable.LemonInvaderWaveRow row)
        {
            var levels = new List<int>();
            // Random.Range excludes the int upper bound, so + 1 includes Max: min 2 and max 4 give
            // 2, 3 or 4.
            int[] counts = { Random.Range(row.Enemy1Min, row.Enemy1Max + 1), Random.Range(row.Enemy2Min, row.Enemy2Max + 1), Random.Range(row.Enemy3Min, row.Enemy3Max + 1) };
            for (int kind = 0; kind < counts.Length; kind++)
            {
                // Inserting at a random index up to Count shuffles the levels as they are added;
                // kinds 0 to 2 map to Level1 onward.
                for (int n = 0; n < counts[kind]; n++)
                    levels.Insert(Random.Range(0, levels.Count + 1), (int)InvadersEnemyLevel.Level1 + kind);
            }
            // Boss 0 means no boss. With 10 enemies the boss goes at index (int)(11 * 0.5) = 5;
            // Boss 1 maps to Level1.
            if (row.Boss != 0)
                levels.Insert((int)((levels.Count + 1) * 0.5f), (int)InvadersEnemyLevel.Level1 + row.Boss - 1);
            return levels;
        }

        /// <summary>An enemy enters at the top, somewhere across the field, and walks toward the player.</summary>
        private void StartEnemy(GameObject enemy, int level)
        {
            var enemyBase = enemy.GetComponent<EnemyBase>();
            // x stays within 80% of RangeMoveX on either side: with 5, from -4 to 4.
            enemy.transform.position = new Vector3(Random.Range(-RangeMoveX, RangeMoveX) * 0.8f, RangeMoveY);
            enemyBase.CurrentLevel = (InvadersEnemyLevel)level;
            enemyBase.MoveToWard.TargetPositon = player.transform;
            enemyBase.EnemyStart();
        }
    }
}
