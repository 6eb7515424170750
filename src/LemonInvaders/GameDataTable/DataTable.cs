using System.Collections.Generic;
using UnityEngine;

namespace LemonInvaders.GameDataTable
{
    /// <summary>The Invaders speed-up settings read by LemonInvadersDI (Resources "DataTable/LemonInvadersData"): the speed added per wave,
    /// per wave when continuing, after the slow item, and the wave rows by difficulty.</summary>
    public class DataTable : ScriptableObject
    {
        private static DataTable data;

        public float speedDataNumerical;
        public float baseSpeedDataNumerical;
        public float baseSpeedNumerical;
        public List<LemonInvaderWaveRow> difficultDatas = new List<LemonInvaderWaveRow>();

        public static DataTable Data => data != null ? data : data = Resources.Load<DataTable>("DataTable/LemonInvadersData");
    }
}
