using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AudioSystem;

namespace Lemon
{
    public abstract class LemonManager : MonoBehaviour
    {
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
        private int pointTargets;
        private int pointCount;
        protected int angryMax;
        private int angryCount;
        private string introduceString;
        protected AudioSourceController ascBgMusic;
        protected int rewardBonus;

        public float RangeMoveX { get; internal set; }

        public float RangeMoveY { get; internal set; }

        public int PointCount
        {
            get { return 0; }
            protected set { }
        }

        public int AngryCount
        {
            get { return 0; }
            protected set { }
        }

        public string IntroduceString
        {
            get { return null; }
            set { }
        }

        public int PointTargets
        {
            get { return 0; }
            set { }
        }

        public LemonState LemonGameState
        {
            get { return default(LemonState); }
            set { }
        }

        public TextMeshProUGUI IntroduceText
        {
            get { return null; }
        }

        public void DoTextScale(TextMeshProUGUI text, string content)
        {
        }

        public void Awake()
        {
        }

        public virtual void Start()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual IEnumerator DelayAwake()
        {
            return null;
        }

        public virtual IEnumerator StartIntroduce()
        {
            return null;
        }

        public virtual IEnumerator DelayStartGame()
        {
            return null;
        }

        public virtual void StartGame()
        {
        }

        public virtual bool OnPointChange(bool result)
        {
            return false;
        }

        public virtual void OnWin()
        {
        }

        public virtual void OnLose()
        {
        }

        protected virtual void OnContinuePlayGame()
        {
        }

        private void ReplayGame()
        {
        }

        public virtual void BackToHome()
        {
        }
    }
}
