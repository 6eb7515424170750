/*
 * Holds one question's data in private fields that Unity fills from serialized data, and exposes
 * each field only through a read-only property. Code that reads a row through these properties
 * cannot change it.
 */
namespace LemonIQTest.GameDataTable {
/// <summary>
/// System.Serializable lets Unity serialize this plain class inside another serialized object;
/// without it these fields would not be saved or shown in the Inspector.
/// </summary>
[System.Serializable]
public class LemonQuestionRow {
    [UnityEngine.SerializeField]
    private int questionId;
    [UnityEngine.SerializeField]
    private QuestionCategorys questionCategory;
    [UnityEngine.SerializeField]
    private QuestionBranch questionBranch;
    [UnityEngine.SerializeField]
    private QuestionTypes questionType;
    [UnityEngine.SerializeField]
    private QuestionDifficulty questionDifficulty;
    [UnityEngine.SerializeField]
    private int questionTime;
    [UnityEngine.SerializeField]
    private string questionContent;
    [UnityEngine.SerializeField]
    private string questionContent2;
    [UnityEngine.SerializeField]
    private string answer1;
    [UnityEngine.SerializeField]
    private string answer2;
    [UnityEngine.SerializeField]
    private string answer3;
    [UnityEngine.SerializeField]
    private string answer4;
    [UnityEngine.SerializeField]
    private string answer5;
    [UnityEngine.SerializeField]
    private string answer6;
    /// <summary>
    /// Kept as a plain int with no range check here, so any value set in the data comes through
    /// AnswerCorrect unchanged.
    /// </summary>
    [UnityEngine.SerializeField]
    private int answerCorrect;
    [UnityEngine.SerializeField]
    private int coinsReward;
    /// <summary>
    /// A Sprite reference serialized with the row and returned as-is by Icon; if it is left
    /// unassigned, Icon gives null.
    /// </summary>
    [UnityEngine.SerializeField]
    private UnityEngine.Sprite iconCached;
    public int QuestionID => questionId;
    public QuestionCategorys QuestionCategory => questionCategory;
    public QuestionTypes QuestionType => questionType;
    public int QuestionTime => questionTime;
    public string QuestionContent => questionContent;
    public string QuestionContent2 => questionContent2;
    public string Answer1 => answer1;
    public string Answer2 => answer2;
    public string Answer3 => answer3;
    public string Answer4 => answer4;
    public int AnswerCorrect => answerCorrect;
    public int CoinsReward => coinsReward;
    public QuestionBranch QuestionBranch => questionBranch;
    public string Answer5 => answer5;
    public string Answer6 => answer6;
    public UnityEngine.Sprite Icon => iconCached;
    public QuestionDifficulty QuestionDifficulty => questionDifficulty;
    /// <summary>
    /// Id reads the same field as QuestionID, so both names always give the same value for a row.
    /// </summary>
    public int Id => questionId;
}
}
