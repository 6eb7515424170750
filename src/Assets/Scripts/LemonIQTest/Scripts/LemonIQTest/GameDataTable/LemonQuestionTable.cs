/*
 * A question table keyed by each row's QuestionID. GetLemonQuestion is a static lookup through the
 * base GetById, which the question screen uses to resolve rows from its other question tables.
 */
namespace LemonIQTest.GameDataTable {
[UnityEngine.CreateAssetMenu]
public class LemonQuestionTable : VelvaLin.DataTableSystem.SoTableSystem.SoTableOneId<LemonQuestionTable, LemonQuestionRow, int> {
    protected override string MainPath => null;
    protected override int GetRowId(LemonQuestionRow row) { return row.QuestionID; }
    public static LemonQuestionRow GetLemonQuestion(int questID) { return GetById(questID); }
}
}
