/*
 * Runs a quiz minigame scene. One frame after Awake it reads the saved current category, plays a
 * five-second introduction for the first four branches, and then hands random questions from that
 * category's list to the question UI. OnFinishQuestion takes each answer's result, updates the
 * score and anger counters, and plays feedback. It then opens the win or lose popup, or schedules
 * the next question five seconds later. The popup callbacks wired in Awake either replay by
 * resetting the counters and asking again, or load the home scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LemonIQTest.GameDataTable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Lemon;
using DG.Tweening;
using TMPro;
using VelvaLin.AudioSystem;
using VelvaLin.AdsSystem;
using VelvaLin.SceneTransitionerSystem;
using DataSystem;

namespace LemonIQTest.UI
{
    public class LemonIQManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the most recently awoken manager is the one other scripts reach.
        /// </summary>
        public static LemonIQManager instance;

        [SerializeField] QuestionUI questionUI;
        [SerializeField] private TextMeshProUGUI introduceText;
        [SerializeField] private TextMeshProUGUI pointCountText;
        [SerializeField] private TextMeshProUGUI angryCountText;
        [SerializeField] private TextMeshProUGUI knifeNumberText;
        [SerializeField] private LemonSpineAnimation lemonSpineAnim;
        [SerializeField] private LemonSpineAnimation lemonPurpleSpineAnim;
        [SerializeField] private LemonSpineAnimation lemonDieSpineAnim;
        [SerializeField] private JumpScare jumpScare;
        [SerializeField] private Colorful.Glitch glitchPP;
        [SerializeField] private DOTweenAnimation knifeButtonAnim;
        [SerializeField] private DOTweenAnimation lemonMove;
        [Header("Popup")]
        [SerializeField] private PopupWinLemonClone winPopup;
        [SerializeField] private PopupLoseLemonClone losePopup;
		[SerializeField] [Header("Button")] private Button backHomeButton;
        [SerializeField] private Button knifeButton;
        [SerializeField] [Header("Background")] private SpriteRenderer bg;
        [SerializeField] private Sprite defaultBG;
        [SerializeField] private Sprite redBG;
		[SerializeField] private Image bgWhenHitKnife;
        [SerializeField] [Header("Sound")] private AudioAsset musicBG;
        [SerializeField] private AudioAsset soundCorrectTeacher;
        [SerializeField] private AudioAsset soundCorrect;
        [SerializeField] private AudioAsset soundWrong;
        [SerializeField] private AudioAsset soundWrongTeacher;
        [SerializeField] private AudioAsset soundHitKnife;
        [SerializeField] private AudioAsset soundWelCome;

        [HideInInspector] public LemonState questionState;

        /// <summary>
        /// Reaching this many correct answers wins the round.
        /// </summary>
        private int pointTargets = 10;
        private int pointCount;
        /// <summary>
        /// The setter also refreshes the label, so 3 shows as "3/10", with the slash drawn at size
        /// 65 and the target at size 90 through TextMeshPro rich text.
        /// </summary>
        public int PointCount
        {
            get => pointCount;
            protected set
            {
                pointCount = value;
                pointCountText.text = string.Concat(value, "<size=65>/<size=90>", pointTargets);
            }
        }
        
        /// <summary>
        /// Reaching this many wrong answers loses the round.
        /// </summary>
        private int angryMax = 3;
        private int angryCount;
        /// <summary>
        /// Same label format as PointCount, for example "2/3" after two wrong answers.
        /// </summary>
        public int AngryCount
        {
            get => angryCount;
            protected set
            {
                angryCount = value;
                angryCountText.text = string.Concat(value, "<size=65>/<size=90>", angryMax);
            }
        }
        
        private QuestionBranch currentCategory;
        private List<LemonQuestionRow> listRowQuestion;
        /// <summary>
        /// Counted alongside AngryCount and reset on replay.
        /// </summary>
        private int currentWrongCount = 0;

        private int knifeNumberCount = 2;
        /// <summary>
        /// Holds the handle of the jump-scare coroutine started by OnWin.
        /// </summary>
        private Coroutine ScareCameraCoroutine;

        private AudioSourceController ascBgMusic;
        /// <summary>
        /// Kills any running scale tween first so two bounces cannot fight over the transform. It
        /// then snaps the text to double size and bounces it back to normal over half a second.
        /// </summary>
        void DoTextScale(TextMeshProUGUI text, string content)
        {
            text.text = content;
            text.transform.localScale = Vector3.one * 2;
            text.transform.DOKill();
            text.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        }

        /// <summary>
        /// Both the win popup's next action and the lose popup's replay action are the same
        /// ReplayGame. The rest of the setup is deferred to a coroutine.
        /// </summary>
        void Awake()
        {
            instance = this;
            winPopup.next = losePopup.replay = ReplayGame;
            winPopup.home = losePopup.home = BackToHome;
            backHomeButton.onClick.AddListener(BackToHome);
            StartCoroutine(DelayAwake());
        }
        IEnumerator DelayAwake()
        {
            // Waiting until the end of the first frame means other objects' Awake and Start have
            // already run before the save data is read.
            yield return new WaitForEndOfFrame();
            currentCategory = LemonIQSaveManager.GlobalSaveData.CurrentCategoryBranchData;
            lemonMove.DORestart();
            questionUI.gameObject.SetActive(false);
            // Lowers the line spacing of every TextMeshPro label by 10, including inactive ones.
            // This runs once per scene load, and running it again would compound the change.
            foreach (var tmp in GetComponentsInChildren<TextMeshProUGUI>(true))
            {
                tmp.lineSpacing -= 10;
            }
            PointCount = 0;
            AngryCount = 0;
            // Only the first four branches get the introduction. The other branches wait for the
            // loading screen to hide and then start asking at once.
            if (currentCategory is QB_1 or QB_2 or QB_3 or QB_4)
            {
                ascBgMusic = AudioManager.PlayMusic(this.musicBG);
                StartCoroutine(StartIntroduce());
            }
            else
            {
                yield return SceneTransitioner.WaitHideLoading();
                ascBgMusic = AudioManager.PlayMusic(this.musicBG);
                CreateListRowQuestion();
                StartQuestion();
            }
        }

        IEnumerator StartIntroduce()
        {
            yield return SceneTransitioner.WaitHideLoading();
            lemonPurpleSpineAnim.transform.parent.gameObject.SetActive(true);
            // Music is restarted and then stopped at once so the welcome sound plays alone. It
            // resumes once the five-second introduction ends.
            ascBgMusic = AudioManager.PlayMusic(this.musicBG);
            ascBgMusic.Stop();
            AudioManager.Instance.PlaySfx(soundWelCome);
            yield return TimeManager.WaitForSeconds(5);
            introduceText.gameObject.SetActive(false);
            lemonPurpleSpineAnim.transform.parent.gameObject.SetActive(false);
            ascBgMusic.Play();
            CreateListRowQuestion();
            StartQuestion();
        }

        /// <summary>
        /// Maps each of the eight branch types to its own question list. Any other category type
        /// leaves listRowQuestion as it was, which is null on the first call, so StartQuestion then
        /// asks nothing.
        /// </summary>
        void CreateListRowQuestion()
        {
            switch (currentCategory)
            {
                case QB_1 qb1:
                    {
                        listRowQuestion = qb1.listQuestions;
                        break;
                    }
                case QB_2 qb2:
                    {
                        listRowQuestion = qb2.listQuestions;
                        break;
                    }
                case QB_3 qb3:
                    {
                        listRowQuestion = qb3.listQuestions;
                        break;
                    }
                case QB_4 qb4:
                    {
                        listRowQuestion = qb4.listQuestions;
                        break;
                    }
                case QB_5 qb5:
                    {
                        listRowQuestion = qb5.listQuestions;
                        break;
                    }
                case QB_6 qb6:
                    {
                        listRowQuestion = qb6.listQuestions;
                        break;
                    }
                case QB_7 qb7:
                    {
                        listRowQuestion = qb7.listQuestions;
                        break;
                    }
                case QB_8 qb8:
                    {
                        listRowQuestion = qb8.listQuestions;
                        break;
                    }
            }
        }

        /// <summary>
        /// Uses realtime seconds, so the five-second pause is not stretched or frozen by
        /// Time.timeScale.
        /// </summary>
        IEnumerator DelayStartQuestion()
        {
            yield return new WaitForSecondsRealtime(5);
            StartQuestion();
        }
        private void StartQuestion()
        {
            // With no list, or an empty one, no question is shown and the game stays idle.
            if (listRowQuestion == null || listRowQuestion.Count == 0)
            {
                return;
            }
            // The integer Range excludes its upper bound, so a list of 5 gives an index from 0 to
            // 4. Each pick is independent, so the same question can come up again.
            object data = listRowQuestion[UnityEngine.Random.Range(0, listRowQuestion.Count)];
            switch (data)
            {
                case LemonQuestionRow questionRow:
                    {
                        questionUI.Setup(questionRow);
                        LemonIQSaveManager.GlobalSaveData.AddQuestionRowIDToCurrentCategory(questionRow.Id);
                        break;
                    }
                case LemonQuestionBigImageRow questionRow:
                    {
                        questionUI.SetupBigImage(questionRow);
                        LemonIQSaveManager.GlobalSaveData.AddQuestionRowIDToCurrentCategory(questionRow.Id);
                        break;
                    }
                case LemonQuestionSeriesRow questionRow:
                    {
                        questionUI.SetupSeriesQuestion(questionRow);

                        break;
                    }
                case LemonQuestionTorchRow questionRow:
                    {
                        questionUI.SetupTourch(questionRow);
                        LemonIQSaveManager.GlobalSaveData.AddQuestionRowIDToCurrentCategory(questionRow.Id);
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true when this answer ended the round by a win or a loss, and false when a
        /// follow-up question has been scheduled. For example, with AngryCount at 2, a wrong answer
        /// raises it to 3, so OnLose runs and the method returns true.
        /// </summary>
        public bool OnFinishQuestion(bool result)
        {
            if (result)
            {
				bgWhenHitKnife.gameObject.SetActive(false);
				// Disabling the component blocks clicks while the button stays visible.
				knifeButton.enabled = false;
                AudioManager.Instance.PlaySfx(soundCorrectTeacher);
                AudioManager.Instance.PlaySfx(soundCorrect);
                lemonSpineAnim.SetLaughState();
                bgWhenHitKnife.gameObject.SetActive(false);
            }
            else
            {
                AudioManager.Instance.PlaySfx(soundWrongTeacher);
                AudioManager.Instance.PlaySfx(soundWrong);
                lemonSpineAnim.SetWrongAnswer();
                currentWrongCount++;
                AngryCount += 1;
                // The knife overlay is shown on every wrong answer and hidden on a correct one.
                bgWhenHitKnife.gameObject.SetActive(true);
                if (AngryCount >= angryMax)
                {
                    OnLose();
                    return true;
                }
                else
                {
                    // For a wrong answer that does not lose the round, the knife button is shown
                    // and its tween played backwards. The main lemon is hidden and the purple
                    // lemon's parent is shown in its place.
                    knifeButton.gameObject.SetActive(true);
                    knifeButtonAnim.DOPlayBackwards();
                    lemonSpineAnim.gameObject.SetActive(false);
                    lemonPurpleSpineAnim.transform.parent.gameObject.SetActive(true);
                    knifeButton.enabled = true;
                    TakeMyKnife();
                    AudioManager.Instance.PlaySfx(soundHitKnife);
                }
            }
            // Wrong answers also reach this point with result false, so points stay the same but
            // the win check still runs. For example, a correct answer at 9 points makes 10, which
            // meets the target and wins.
            if (result)
            {
                PointCount += 1;
            }
            if (PointCount >= pointTargets)
            {
                OnWin();
                return true;
            }
            // Both the win and the lose path return before this, so the next question is only
            // scheduled while the round continues.
            StartCoroutine(DelayStartQuestion());
            return false;
        }

        /// <summary>
        /// Flashes the jump-scare body white for 0.1 seconds, holds it black for one second, and
        /// then hides it. These waits use scaled time, unlike DelayStartQuestion.
        /// </summary>
        private IEnumerator ScareCamera()
        {
            jumpScare.gameObject.SetActive(true);
            jumpScare.RunAnimations();
            jumpScare.body.color = Color.white;
            yield return new WaitForSeconds(0.1f);
            jumpScare.body.color = Color.black;
            yield return new WaitForSeconds(1);
            jumpScare.gameObject.SetActive(false);
        }

        /// <summary>
        /// Records the win, hides the knife button, and plays the death animations. The jump scare
        /// and the win popup start in the same frame.
        /// </summary>
        public void OnWin()
        {
            TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.LemonIQTest);
            knifeButton.gameObject.SetActive(false);
            lemonDieSpineAnim.SetJumpScareState();
            lemonSpineAnim.SetDieState();
            ScareCameraCoroutine = StartCoroutine(ScareCamera());

            // The Unity object bool check also skips a popup that has been destroyed.
            if (winPopup)
            {
                winPopup.Window.OpenWindow();
            }
        }
        public  void UnHideJumpButton()
        {
            knifeButton.gameObject.SetActive(true);
        }
        public void OnLose()
        {
            // Records the loss and hides the knife button. No lemon animation is played here,
            // unlike OnWin.
            TrackingDI.IncreaseMiniGameNumberLose(MiniGameId.LemonIQTest);
            knifeButton.gameObject.SetActive(false);

            if (losePopup)
            {
                losePopup.Window.OpenWindow();
            }
        }

        /// <summary>
        /// After two scaled seconds it restores the lemon and the knife button. The string "win"
        /// opens the win popup, and any other value opens the lose popup.
        /// </summary>
        IEnumerator DelayPlayAgain(string result)
        {
            yield return new WaitForSeconds(2);
            lemonSpineAnim.gameObject.SetActive(true);
            knifeButton.gameObject.SetActive(true);
            (result == "win" ? winPopup.Window : losePopup.Window).OpenWindow();
        }
        /// <summary>
        /// Keeps the already built question list and category. It clears the counters and the
        /// overlay, then asks a new random question at once with no delay.
        /// </summary>
        private void ReplayGame()
        {
            PointCount = 0;
            AngryCount = 0;
            currentWrongCount = 0;
            bgWhenHitKnife.gameObject.SetActive(false);
            StartQuestion();
        }
        /// <summary>
        /// Loads the home scene behind a loading screen, so this scene's coroutines end with it.
        /// </summary>
        private void BackToHome()
        {
            SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home);
        }

        private void TakeMyKnife()
        {
        }
    }
}
