/*
 * Drives one question on screen at a time. Setup, called directly or through the big-image, series
 * and torch variants that resolve to a question row by Id, runs StartQuestion. StartQuestion
 * clears the previous state, fills the answer buttons and starts the ShowQuestion coroutine, which
 * types the text and then ticks the timer every second. A click or reaching zero ends in
 * ShowAnswer, which stops the coroutine, blocks further clicks and reports the result to
 * LemonIQManager. Each help button acts on currentRow and spends one charge from LemonIQModeDI.
 */
namespace LemonIQTest.UI {
/// <summary>The question on screen: its texts, its answers on the AnswerButtons, the countdown, the marks of right and wrong, and the three help buttons (hint, add time, 50/50) spending their charges.</summary>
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
    /// <summary>
    /// Null between ClearQuestion and the next assignment. Setup compares its category with the
    /// incoming row to decide whether a category sound plays.
    /// </summary>
    private LemonIQTest.GameDataTable.LemonQuestionRow currentRow;
    private int currentTime;
    private bool showingAnswer;
    private bool helpButtonActive;
    private const int addTimeSeconds = 10;
    /// <summary>
    /// Every write also refreshes timeText, so the countdown and the add-time help update the
    /// display without extra calls.
    /// </summary>
    public int CurrentTime {
        get
        {
            return currentTime;
        }
        set
        {
            currentTime = value;
            timeText.text = value.ToString();
        }
    }
    /// <summary>
    /// True from ShowAnswer until the next ClearQuestion. While it is true, AnswerButton_OnClick
    /// ignores clicks, so the manager hears about a question at most once.
    /// </summary>
    public bool ShowingAnswer
    {
        get
        {
            return showingAnswer;
        }
        set
        {
            showingAnswer = value;
        }
    }
    /// <summary>While a question waits for its answer each help button is active, if it has charges left.</summary>
    public bool HelpButtonActive
    {
        get
        {
            return helpButtonActive;
        }
        set
        {
            helpButtonActive = value;
            // A button is usable only when the flag is on and its charge count is above zero.
            // Setting the flag to false disables all three, whatever their charges.
            helpButtonHint.interactable = value && LemonIQModeDI.GetHelpData(IQHelpTypes.Hint) > 0;
            helpButtonAddTime.interactable = value && LemonIQModeDI.GetHelpData(IQHelpTypes.AddTime) > 0;
            helpButtonMinusAnswer.interactable = value && LemonIQModeDI.GetHelpData(IQHelpTypes.FiftyFifty) > 0;
        }
    }
    private void Start()
    {
        helpButtonHint.onClick.AddListener(OnClick_HintButton);
        helpButtonAddTime.onClick.AddListener(OnClick_TimeButton);
        helpButtonMinusAnswer.onClick.AddListener(OnClick_MinusAnswerButton);
        for (int i = 0; i < answerButton.Length; i++)
        {
            // A per-iteration copy, so each listener captures its own index; capturing i would
            // hand every button the loop's final value.
            int id = i;
            answerButton[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => AnswerButton_OnClick(id));
        }
    }
    private void OnClick_MinusAnswerButton()
    {
        ApplyLessAnswerItem();
        LemonIQModeDI.MinusHelpData(IQHelpTypes.FiftyFifty);
        // Disabling the button after spending the charge limits it to one use per question. The
        // next StartQuestion re-enables it if charges remain.
        helpButtonMinusAnswer.interactable = false;
    }
    /// <summary>50/50: hides two of the wrong answers shown.</summary>
    private void ApplyLessAnswerItem()
    {
        var wrong = new System.Collections.Generic.List<AnswerButton>();
        for (int i = 0; i < answerButton.Length; i++)
        {
            // AnswerCorrect is 1-based, so the correct button sits at AnswerCorrect - 1. Hidden
            // buttons, such as those with empty answers, are skipped.
            if (i != currentRow.AnswerCorrect - 1 && answerButton[i].gameObject.activeSelf)
            {
                wrong.Add(answerButton[i]);
            }
        }
        // Hides at most two. For example, with four answers shown, three are wrong and two of them
        // go, leaving two. If fewer wrong answers are visible, all of them are hidden.
        for (int n = 0; n < 2 && wrong.Count > 0; n++)
        {
            int index = UnityEngine.Random.Range(0, wrong.Count);
            wrong[index].gameObject.SetActive(false);
            wrong.RemoveAt(index);
        }
    }
    private void OnClick_TimeButton()
    {
        ApplyTimeItem();
        LemonIQModeDI.MinusHelpData(IQHelpTypes.AddTime);
        helpButtonAddTime.interactable = false;
    }
    private void ApplyTimeItem()
    {
        // Goes through the property, so the label updates. If used while the text is still typing,
        // the extra seconds carry into the countdown, because ShowQuestion sets the time before
        // typing.
        CurrentTime += addTimeSeconds;
    }
    private void OnClick_HintButton()
    {
        ApplyHintItem();
        LemonIQModeDI.MinusHelpData(IQHelpTypes.Hint);
        helpButtonHint.interactable = false;
    }
    private void ApplyHintItem()
    {
        answerButton[currentRow.AnswerCorrect - 1].SetHint();
    }
    public void Setup(LemonIQTest.GameDataTable.LemonQuestionRow row)
    {
        // The first question, or a change of category, counts as a category change. For example,
        // two Logic questions in a row play the Logic sound only once.
        StartQuestion(row, currentRow == null || currentRow.QuestionCategory != row.QuestionCategory);
    }
    public void SetupBigImage(LemonIQTest.GameDataTable.LemonQuestionBigImageRow row)
    {
        // Looks the question up in LemonQuestionTable by the row's Id.
        Setup(LemonIQTest.GameDataTable.LemonQuestionTable.GetLemonQuestion(row.Id));
    }
    public void SetupSeriesQuestion(LemonIQTest.GameDataTable.LemonQuestionSeriesRow row)
    {
        Setup(LemonIQTest.GameDataTable.LemonQuestionTable.GetLemonQuestion(row.Id));
    }
    public void SetupTourch(LemonIQTest.GameDataTable.LemonQuestionTorchRow row)
    {
        Setup(LemonIQTest.GameDataTable.LemonQuestionTable.GetLemonQuestion(row.Id));
    }
    /// <summary>Shows the row's question and answers, the lemon back to idle, and starts the countdown; a new category is announced by its sound.</summary>
    public void StartQuestion(LemonIQTest.GameDataTable.LemonQuestionRow row, bool changeCategory)
    {
        gameObject.SetActive(true);
        // Stops the previous question's coroutine before a new one starts. It also nulls
        // currentRow, which is why currentRow is assigned afterwards.
        ClearQuestion();
        currentRow = row;
        if (changeCategory)
        {
            VelvaLin.AudioSystem.AudioManager.Instance.PlaySfx(row.QuestionCategory switch
            {
                LemonIQTest.GameDataTable.QuestionCategorys.Logic => soundLogic,
                LemonIQTest.GameDataTable.QuestionCategorys.Geometry => soundGeometry,
                _ => soundCalcu
            });
        }
        lemonSpineAnim.gameObject.SetActive(true);
        lemonSpineAnim.SetAnimLemon(Lemon.LemonAnimation.Idle, true);
        lemonPurpleSpineAnim.transform.parent.gameObject.SetActive(false);
        questContent2Text.text = row.QuestionContent2;
        questContentImage.gameObject.SetActive(row.Icon != null);
        questContentImage.sprite = row.Icon;
        // Buttons are matched to answers by index, so answerButton must not hold more than six
        // entries. A null or empty answer hides its button.
        string[] answers = { row.Answer1, row.Answer2, row.Answer3, row.Answer4, row.Answer5, row.Answer6 };
        for (int i = 0; i < answerButton.Length; i++)
        {
            answerButton[i].gameObject.SetActive(!string.IsNullOrEmpty(answers[i]));
            answerButton[i].SetContent(answers[i]);
        }
        HelpButtonActive = true;
        StartCoroutine(ShowQuestion(row.QuestionTime));
    }
    public void ClearQuestion()
    {
        StopAllCoroutines();
        currentRow = null;
        ShowingAnswer = false;
        questContentText.text = "";
        questContent2Text.text = "";
        foreach (var button in answerButton)
        {
            button.gameObject.SetActive(false);
        }
    }
    /// <summary>Types the question in, char by char, then counts down; at zero the question is lost.</summary>
    private System.Collections.IEnumerator ShowQuestion(int time)
    {
        CurrentTime = time;
        string content = currentRow.QuestionContent;
        // Starting at 1 shows one character on the first step. For example, "2+2" appears as "2",
        // "2+", "2+2" with deltaTimeShowChar between steps, and the timer does not tick while this
        // runs.
        for (int i = 1; i <= content.Length; i++)
        {
            questContentText.text = content.Substring(0, i);
            yield return new UnityEngine.WaitForSeconds(deltaTimeShowChar);
        }
        while (CurrentTime > 0)
        {
            // Checked before each one-second wait. If added time lifts the count back above 3, the
            // warning plays again.
            if (CurrentTime == 3)
            {
                VelvaLin.AudioSystem.AudioManager.Instance.PlaySfx(sound3sTimeOut);
            }
            yield return new UnityEngine.WaitForSeconds(1);
            CurrentTime--;
        }
        // -1 never matches AnswerCorrect - 1 for a positive AnswerCorrect, so running out of time
        // is reported as a wrong answer.
        ShowAnswer(-1);
    }
    public void AnswerButton_OnClick(int id)
    {
        if (ShowingAnswer)
        {
            return;
        }
        // Marks the clicked button first. ShowAnswer then marks the correct one, so a correct
        // click is marked true twice.
        answerButton[id].SetResult(id == currentRow.AnswerCorrect - 1);
        ShowAnswer(id);
    }
    /// <summary>The answer given (-1: none in time): the right one is marked and the manager told the result.</summary>
    private void ShowAnswer(int id)
    {
        StopAllCoroutines();
        ShowingAnswer = true;
        HelpButtonActive = false;
        // Restores the full text in case the answer came while the question was still being typed.
        questContentText.text = currentRow.QuestionContent;
        answerButton[currentRow.AnswerCorrect - 1].SetResult(true);
        LemonIQManager.instance.OnFinishQuestion(id == currentRow.AnswerCorrect - 1);
    }
}
}
