/*
 * Holds one serializable level row: its number, boss health and bullet count.
 */
using System;
using VelvaLin.DataTableSystem.SoTableSystem;
using UnityEngine;

namespace TomatoCrazy
{
    [Serializable]
    public class TomatoCrazyLevelRow
    {
        [SerializeField]
        private int level;

        public int Level => level;
        
        [SerializeField]
        private float bossHp;
        
        public float BossHp => bossHp;

        [SerializeField]
        private int bulletAmount;
        
        public int BulletAmount => bulletAmount;

        /// <summary>
        /// Allows 2.5 per bullet, so 8 bullets give 20.
        /// </summary>
        public float Time => BulletAmount * 2.5f;
    }
}
