namespace Lemon {
[UnityEngine.CreateAssetMenu]
public class LemonItemTable : VelvaLin.DataTableSystem.SoTableSystem.SoTableOneId<LemonItemTable, LemonItemRow, LemonItemEnum> {
    protected override string MainPath => default;
    protected override LemonItemEnum GetRowId(LemonItemRow row) { return default; }
}
}
