namespace LemonIQTest.UI {
public class QuestionUI : UnityEngine.MonoBehaviour {
    [UnityEngine.SerializeField]
    private TMPro.TextMeshProUGUI questContentText;
    [UnityEngine.SerializeField]
    private TMPro.TextMeshProUGUI questContent2Text;
    [UnityEngine.SerializeField]
    private TMPro.TextMeshProUGUI timeText;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Image questContentImage;
    [UnityEngine.SerializeField]
    private AnswerButton[] answerButton;
    [UnityEngine.SerializeField]
    private float deltaTimeShowChar;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Button helpButtonHint;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Button helpButtonAddTime;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.Button helpButtonMinusAnswer;
    [UnityEngine.SerializeField]
    private UnityEngine.UI.GridLayoutGroup gridLayoutGroup;
    [UnityEngine.SerializeField]
    private Lemon.LemonSpineAnimation lemonSpineAnim;
    [UnityEngine.SerializeField]
    private Lemon.LemonSpineAnimation lemonPurpleSpineAnim;
    [UnityEngine.SerializeField, UnityEngine.Header("Audio")]
    private VelvaLin.AudioSystem.AudioAsset sound3sTimeOut;
    [UnityEngine.SerializeField]
    private VelvaLin.AudioSystem.AudioAsset soundCalcu;
    [UnityEngine.SerializeField]
    private VelvaLin.AudioSystem.AudioAsset soundLogic;
    [UnityEngine.SerializeField]
    private VelvaLin.AudioSystem.AudioAsset soundGeometry;
    private LemonIQTest.GameDataTable.LemonQuestionRow currentRow;
    private int currentTime;
    private bool showingAnswer;
    private bool helpButtonActive;
    public int CurrentTime {
        get
        {
            return default;
        }
        set
        {
        }
    }
    public bool ShowingAnswer
    {
        get
        {
            return default;
        }
        set
        {
        }
    }
    public bool HelpButtonActive
    {
        get
        {
            return default;
        }
        set
        {
        }
    }
    private void Start() { }
    private void OnClick_MinusAnswerButton() { }
    private void ApplyLessAnswerItem() { }
    private void OnClick_TimeButton() { }
    private void ApplyTimeItem() { }
    private void OnClick_HintButton() { }
    private void ApplyHintItem() { }
    public void StartQuestion(LemonIQTest.GameDataTable.LemonQuestionRow row, bool changeCategory) { }
    public void ClearQuestion() { }
    private System.Collections.IEnumerator ShowQuestion(int time) { return default; }
    public void AnswerButton_OnClick(int id) { }
}
}
