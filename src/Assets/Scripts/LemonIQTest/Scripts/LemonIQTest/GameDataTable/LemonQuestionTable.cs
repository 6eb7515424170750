namespace LemonIQTest.GameDataTable {
[UnityEngine.CreateAssetMenu]
public class LemonQuestionTable : VelvaLin.DataTableSystem.SoTableSystem.SoTableOneId<LemonQuestionTable, LemonQuestionRow, int> {
    protected override string MainPath => default;
    protected override int GetRowId(LemonQuestionRow row) { return default; }
    public static LemonQuestionRow GetLemonQuestion(int questID) { return default; }
}
}
