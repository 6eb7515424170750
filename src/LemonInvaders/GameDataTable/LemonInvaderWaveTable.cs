/*
 * Describes each Lemon Invaders wave as a serialized row holding min/max pairs for three enemies,
 * a boss value, a player knife value and a float time range, and stores those rows in a
 * ScriptableObject table keyed by wave id. The table also reports the highest wave id, where LINQ
 * Max throws on an empty row list.
 */
using System.Linq;
using UnityEngine;
using VelvaLin.DataTableSystem;
using VelvaLin.DataTableSystem.SoTableSystem;

namespace LemonInvaders.GameDataTable
{
    /// <summary>
    /// Serializable so Unity can store rows inside the table asset and show them in the inspector.
    /// </summary>
    [System.Serializable]
    public class LemonInvaderWaveRow
    {
        [SerializeField] private int waveId;
        [SerializeField] private int enemy1Min;
        [SerializeField] private int enemy1Max;
        [SerializeField] private int enemy2Min;
        [SerializeField] private int enemy2Max;
        [SerializeField] private int enemy3Min;
        [SerializeField] private int enemy3Max;
        [SerializeField] private int boss;
        [SerializeField] private int playerKnife;
        [SerializeField] private float timeMin;
        [SerializeField] private float timeMax;

        public int WaveId => waveId;
        public int Enemy1Min => enemy1Min;
        public int Enemy1Max => enemy1Max;
        public int Enemy2Min => enemy2Min;
        public int Enemy2Max => enemy2Max;
        public int Enemy3Min => enemy3Min;
        public int Enemy3Max => enemy3Max;
        public int Boss => boss;
        public int Player_knife => playerKnife;
        public float TimeMin => timeMin;
        public float TimeMax => timeMax;
    }

    [CreateAssetMenu(fileName = nameof(LemonInvaderWaveTable), menuName = "GameData/Table/" + nameof(LemonInvaderWaveTable))]
    public class LemonInvaderWaveTable : SoTableOneId<LemonInvaderWaveTable, LemonInvaderWaveRow, int>
    {
        protected override string MainPath => null;

        /// <summary>The last wave's id.</summary>
        public int MaxWaveId => _gameRows.Max(row => row.WaveId);

        /// <summary>
        /// Tells the one-id base table to key each row by its WaveId, so wave ids are the lookup
        /// keys.
        /// </summary>
        protected override int GetRowId(LemonInvaderWaveRow row)
        {
            return row.WaveId;
        }
    }
}
