namespace LemonIQTest.GameDataTable {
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
    [UnityEngine.SerializeField]
    private int answerCorrect;
    [UnityEngine.SerializeField]
    private int coinsReward;
    [UnityEngine.NonReorderable]
    private UnityEngine.Sprite iconCached;
    public int QuestionID => default;
    public QuestionCategorys QuestionCategory => default;
    public QuestionTypes QuestionType => default;
    public int QuestionTime => default;
    public string QuestionContent => default;
    public string QuestionContent2 => default;
    public string Answer1 => default;
    public string Answer2 => default;
    public string Answer3 => default;
    public string Answer4 => default;
    public int AnswerCorrect => default;
    public int CoinsReward => default;
    public QuestionBranch QuestionBranch => default;
    public string Answer5 => default;
    public string Answer6 => default;
    public UnityEngine.Sprite Icon => default;
    public QuestionDifficulty QuestionDifficulty => default;
}
}
