/*
 * A table of item rows that can be created from the asset menu and is keyed by each row's item id.
 */
namespace Lemon {
[UnityEngine.CreateAssetMenu]
public class LemonItemTable : VelvaLin.DataTableSystem.SoTableSystem.SoTableOneId<LemonItemTable, LemonItemRow, LemonItemEnum> {
    protected override string MainPath => null;
    protected override LemonItemEnum GetRowId(LemonItemRow row) { return row.ItemId; }
}
}
