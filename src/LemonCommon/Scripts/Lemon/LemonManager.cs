/*
 * Runs the shared flow of one Lemon mini-game round. Awake publishes the manager in a static field
 * and starts DelayAwake, which resets the counters and then calls StartGame, the hook that derived
 * managers override. During play, OnPointChange moves the point or angry counter, and each
 * counter's setter also refreshes its label and the health slider. OnWin and OnLose set the state,
 * record a win or loss under a MiniGameId parsed from "Lemon" plus the game type name, and open
 * their popup. The popup and back-button callbacks reload the current scene or load the Home
 * scene.
 */
using System;
using System.Collections;
using DataSystem;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelvaLin.AudioSystem;
using VelvaLin.SceneTransitionerSystem;

namespace Lemon
{
    /// <summary>The shared round of the Lemon mini-games: points and angry marks (the health slider), intro text, music, back button,
    /// and the win and lose popups, which a derived manager's StartGame, OnWin and OnLose build on.</summary>
    public abstract partial class LemonManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so if several managers wake, the last one overwrites it.
        /// </summary>
        public static LemonManager instance;

        [SerializeField] private LemonGameType lemonGameType;
        [SerializeField] private TextMeshProUGUI introduceText;
        [SerializeField] private TextMeshProUGUI pointCountText;
        [SerializeField] private TextMeshProUGUI angryCountText;
        [SerializeField] protected Slider healthSlider;
        [SerializeField] protected LemonSpineAnimation lemonSpineAnim;
        [SerializeField] private JumpScare jumpScare;

        [SerializeField] protected PopupWinLemonClone winPopup;
        [SerializeField] protected PopupLoseLemonClone losePopup;

        [SerializeField] private Button backHomeButton;

        [SerializeField] protected Sprite greenBG;
        [SerializeField] protected Sprite redBG;
        [SerializeField] protected Sprite purpleBG;

        [SerializeField] private AudioAsset musicBG;

        [HideInInspector] public LemonTrap.PlayerBase playerBase;
        public TextMeshProUGUI timeText;

        private LemonState lemonState;
        /// <summary>
        /// Changing PointTargets does not refresh the label; the new target only shows the next
        /// time PointCount is set.
        /// </summary>
        private int pointTargets = 10;
        private int pointCount;
        /// <summary>
        /// DelayAwake copies this into the slider's maxValue, so a change made after that leaves
        /// the slider's range as it was.
        /// </summary>
        protected int angryMax = 3;
        private int angryCount;
        private string introduceString;
        protected AudioSourceController ascBgMusic;
        protected int rewardBonus;

        public float RangeMoveX { get; internal set; }

        public float RangeMoveY { get; internal set; }

        public int PointCount
        {
            get { return pointCount; }
            protected set { pointCount = value; pointCountText.text = string.Concat(value, "/", pointTargets); }
        }

        public int AngryCount
        {
            get { return angryCount; }
            // The slider shows the health that is left: with angryMax 3 and two marks taken, its
            // value is 1.
            protected set { angryCount = value; angryCountText.text = string.Concat(value, "/", angryMax); healthSlider.value = angryMax - value; }
        }

        public string IntroduceString
        {
            get { return introduceString; }
            set { introduceString = value; }
        }

        public int PointTargets
        {
            get { return pointTargets; }
            set { pointTargets = value; }
        }

        public LemonState LemonGameState
        {
            get { return lemonState; }
            set { lemonState = value; }
        }

        public TextMeshProUGUI IntroduceText
        {
            get { return introduceText; }
        }

        /// <summary>
        /// The text pops in at double size and bounces back to normal over half a second. DOKill
        /// first stops any running scale tween, so a second call restarts the effect instead of
        /// competing with the first.
        /// </summary>
        public void DoTextScale(TextMeshProUGUI text, string content)
        {
            text.text = content;
            text.transform.localScale = Vector3.one * 2;
            text.transform.DOKill();
            text.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        }

        public void Awake()
        {
            instance = this;
            StartCoroutine(DelayAwake());
        }

        public virtual void Start()
        {
            winPopup.SetWhere(lemonGameType.ToString());
            losePopup.SetWhere(lemonGameType.ToString());
            // Win "next" reloads the same scene directly, while lose "replay" goes through the
            // overridable OnContinuePlayGame.
            winPopup.next = ReplayGame;
            winPopup.home = BackToHome;
            losePopup.replay = OnContinuePlayGame;
            losePopup.home = BackToHome;
        }

        protected virtual void OnEnable()
        {
            // Adding the listener here and removing it in OnDisable keeps it from being registered
            // twice across enable cycles.
            backHomeButton.onClick.AddListener(BackToHome);
        }

        protected virtual void OnDisable()
        {
            backHomeButton.onClick.RemoveListener(BackToHome);
            // The music only starts after the loading screen hides, so this can still be null when
            // the object is disabled early.
            ascBgMusic?.Stop();
        }

        /// <summary>Resets the counters and the health slider, starts the music once the loading screen is gone, shows the intro text if there is one, then starts the game.</summary>
        public virtual IEnumerator DelayAwake()
        {
            // The wait lets Start run before the reset, so an IntroduceString assigned there
            // survives the ??= below.
            yield return new WaitForEndOfFrame();
            LemonGameState = LemonState.NONE;
            healthSlider.maxValue = angryMax;
            PointCount = 0;
            AngryCount = 0;
            // The inspector text is used only when nothing was assigned; an explicitly empty
            // string still skips the intro.
            IntroduceString ??= introduceText.text;
            yield return SceneTransitioner.WaitHideLoading();
            ascBgMusic = AudioManager.PlayMusic(musicBG);
            if (!string.IsNullOrEmpty(IntroduceString))
            {
                yield return StartIntroduce();
            }
            yield return DelayStartGame();
        }

        public virtual IEnumerator StartIntroduce()
        {
            introduceText.gameObject.SetActive(true);
            DoTextScale(introduceText, IntroduceString);
            yield return new WaitForSeconds(2f);
            introduceText.gameObject.SetActive(false);
        }

        public virtual IEnumerator DelayStartGame()
        {
            // Waits one frame before play begins.
            yield return null;
            StartGame();
        }

        public virtual void StartGame()
        {
            LemonGameState = LemonState.PLAY;
        }

        /// <summary>A point scored (true) or an angry mark taken (false, one health less); true when that reaches its target.</summary>
        public virtual bool OnPointChange(bool result)
        {
            if (result)
            {
                PointCount += 1;
                // The >= check means points scored past the target keep returning true.
                return PointCount >= pointTargets;
            }
            AngryCount += 1;
            return AngryCount >= angryMax;
        }

        public virtual void OnWin()
        {
            LemonGameState = LemonState.WIN;
            // Enum.Parse throws if MiniGameId has no member whose name is "Lemon" followed by the
            // game type's name.
            TrackingDI.IncreaseMiniGameNumberWin(Enum.Parse<MiniGameId>("Lemon" + lemonGameType));
            winPopup.Window.OpenWindow();
        }

        public virtual void OnLose()
        {
            LemonGameState = LemonState.LOSE;
            TrackingDI.IncreaseMiniGameNumberLose(Enum.Parse<MiniGameId>("Lemon" + lemonGameType));
            losePopup.Window.OpenWindow();
        }

        protected virtual void OnContinuePlayGame()
        {
            ReplayGame();
        }

        /// <summary>Plays the mini-game again: its scene reloads behind the loading screen.</summary>
        private void ReplayGame()
        {
            SceneManagement.LoadSceneAndLoadingScreen(SceneManager.GetActiveScene().name);
        }

        public virtual void BackToHome()
        {
            SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home);
        }

        /// <summary>Destroys the round's enemies: the scene's objects tagged "Enemy".</summary>
        protected void DestroyAllEnemy()
        {
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            {
                Destroy(enemy);
            }
        }
    }
}
