using System.Collections.Generic;
using UnityEngine;

namespace TomatoCrazy
{
    /// <summary>Knows the boss to spawn and its HP (from the level table), and the threats alive in the scene.</summary>
    public class TomatoCrazyThreatGenerator : MonoBehaviour
    {
        public static TomatoCrazyThreatGenerator Instance { get; private set; }

        public static List<TomatoCrazyThreatWrapper> ActiveThreats { get; } = new List<TomatoCrazyThreatWrapper>();

        public TomatoCrazyThreatWrapper bossThreatPrefab;

        private void Awake()
        {
            Instance = this;
        }

        public int GetBossHp(int threatIndex)
        {
            return (int)TomatoCrazyLevelTable.GetById(threatIndex).BossHp;
        }

        public static void DestroyAllThreat()
        {
            foreach (var threat in ActiveThreats.ToArray())
                Destroy(threat.gameObject);
            ActiveThreats.Clear();
        }
    }
}
