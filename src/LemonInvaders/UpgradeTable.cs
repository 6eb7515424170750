using UnityEngine;
using VelvaLin.DataTableSystem.SoTableSystem;

namespace LemonInvaders
{
    /// <summary>A booster refill: how many charges a rewarded ad gives back (id 2: add knife, 5: slow, 6: upgrade).</summary>
    [System.Serializable]
    public class UpgradeRow
    {
        public int id;
        public int value;
    }

    [CreateAssetMenu(fileName = nameof(UpgradeTable), menuName = "GameData/Table/" + nameof(UpgradeTable))]
    public class UpgradeTable : SoTableOneId<UpgradeTable, UpgradeRow, int>
    {
        protected override string MainPath => null;

        protected override int GetRowId(UpgradeRow row)
        {
            return row.id;
        }
    }
}
