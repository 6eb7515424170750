/*
 * Table asset of mission item rows keyed by id, each holding a price, with a static price lookup
 * through the shared instance.
 */
using System;
using UnityEngine;
using VelvaLin.DataTableSystem.SoTableSystem;

namespace TomatoFeeding
{
    [Serializable]
    public class TomatoMissionItemRow
    {
        [SerializeField] private string id;
        [SerializeField] private int price;

        public string Id => id;
        public int Price => price;
    }

    [CreateAssetMenu(fileName = "TomatoMissionItemTable", menuName = "Tables/Create TomatoMissionItemTable")]
    public class TomatoMissionItemTable : SoTableOneId<TomatoMissionItemTable, TomatoMissionItemRow, string>
    {
        protected override string MainPath => "GameData/MissionItems/TomatoMissionItemTable";

        protected override string GetRowId(TomatoMissionItemRow row)
        {
            return row.Id;
        }

        public static int GetPrice(string id)
        {
            var row = Ins.GetRow(id);
            // A missing id is logged and treated as price 0 rather than throwing.
            if (row == null)
            {
                Debug.LogError($"Cannot find {id} in TomatoMissionItemTable");
                return 0;
            }

            return row.Price;
        }
    }
}
