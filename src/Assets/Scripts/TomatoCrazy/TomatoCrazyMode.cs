/*
 * Runs one tomato-shooting mini-game round loop as a finite state machine built on `mainGraph`:
 * Lobby, PrePlaying, Playing, then either Pre Win and Win or Pre Lose and Lose, and back to Lobby.
 * State-enter callbacks swap the lobby and playing UI and toggle the character and the gun. The
 * win and lose paths run coroutines that wait, show popups or ads, then fire the next transition
 * by name. The shared `remainingPlayingTime` counts down only while Playing updates, and the boss
 * HP held in `progressorBossHpBar` decides the outcome. Popup and ad-button handlers re-enter the
 * graph through the "Play In Lobby" or "Pause In Lobby" transitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MoneyDisplayerSystem;
using TMPro;
using TomatoCrazy.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelvaLin;
using VelvaLin.AdsSystem;
using VelvaLin.AudioSystem;
using VelvaLin.SaveGameSystem;
using DataSystem;
using Lemon;
using VelvaLin.FsmSystem;
using VelvaLin.UI.ProgressSystem;

namespace TomatoCrazy
{
    public partial class TomatoCrazyMode : MonoBehaviour
    {
        /// <summary>
        /// Placement name passed to every ad request from this mode, so ad results are grouped
        /// under it.
        /// </summary>
        private const string modeName = "tomato_crazy_mode";
        /// <summary>
        /// Seconds added to the countdown after one successful rewarded ad.
        /// </summary>
        private const int playingTimeAddByAds = 10;
        private const int bulletsAddByAds = 10;
        /// <summary>
        /// Coins per active threat at the moment of winning. For example, 3 threats give 30 coins.
        /// </summary>
        private const int coinReward_Win = 10;

        #region Inspector Vars
        /// <summary>
        /// State machine that owns every state and transition built in `InitMainGraph`. States
        /// change only through it.
        /// </summary>
        [SerializeField] private FsmGraph mainGraph;
        /// <summary>
        /// Level used to initialise the character, gun, jump scare and boss HP. `Start` clamps it
        /// into 1..`TomatoCrazyModeDI.MAX_LEVEL`.
        /// </summary>
        [SerializeField] private int currentLevel;
        [SerializeField] private TomatoCrazyCharacter tomatoCharacter;
        /// <summary>
        /// Speed bounds are serialized here but not read anywhere in this class.
        /// </summary>
        [SerializeField] private float tomatoCharacterMoveSpeedMin, tomatoCharacterMoveSpeedMax;
        [SerializeField] private Gun gun;
        [Header("UI References")]
        [SerializeField] private TextMeshProUGUI textLevel;
        [SerializeField] private Button buttonBack;
        [SerializeField] private MoneyDisplayer coinDisplayer;
        [SerializeField, Header("Lobby References")] private GameObject lobbyUI;
        /// <summary>
        /// Scene marker for the boss. Only its offset from the main camera is used when spawning.
        /// </summary>
        [SerializeField, Header("Prepare Playing References")] private Transform bossSpawnPoint;
        [SerializeField, Header("Playing References")] private GameObject playingUI;
        /// <summary>
        /// Boss HP bar. Its `Data` must be a `NumberProgressableData&lt;int&gt;`, because both the
        /// HP setup and the win check cast it that way.
        /// </summary>
        [SerializeField] private Progressor progressorBossHpBar;
        [SerializeField] private TextMeshProUGUI textPlayingTimer;
        [SerializeField] private Image imagePlayingTimer;
        [SerializeField] private TextMeshProUGUI textCurrentBulletAmount;
        [SerializeField] private Button buttonAddPlayingTimeByAds;
        [SerializeField] private TextMeshProUGUI textValueAddPlayingTimeByAds;
        [SerializeField] private Button buttonAddBulletByAds;
        [SerializeField] private TextMeshProUGUI textValueAddBulletByAds;
        [SerializeField, Header("Lose References")] private PopupLoseTomatoCrazyMode popupLose;
        [SerializeField] private TextMeshProUGUI textTimeout;
        [SerializeField] private JumpScare jumpScare;
        [SerializeField, Header("Win References")] private PopupWinTomatoCrazyMode popupWin;
        [SerializeField, Header("General SFX & Musics")] private AudioAsset bgMusic;
        [SerializeField] private AudioAsset winSfx;
        [SerializeField] private AudioAsset timeOutSfx;
        #endregion

        #region Local Vars
        // General
        private AudioSourceController ascBgMusic;

        // Prepare Playing
        [SerializeField] private float maxPlayingTime;
        /// <summary>
        /// Countdown in seconds. It is reset to `maxPlayingTime` when "Play In Lobby" fires and on
        /// PrePlaying enter, lowered each Playing update, and raised by the ad reward. Any value at
        /// or below zero enables "Pause In Lobby".
        /// </summary>
        [SerializeField] private float remainingPlayingTime;
        /// <summary>
        /// While true, Playing updates stop lowering the countdown. The UI still refreshes.
        /// </summary>
        private bool isPausePlayingTime;
        /// <summary>
        /// Set once the low-time warning has shown in the final ten seconds. Any call with more
        /// than ten seconds left clears it.
        /// </summary>
        private bool showedPopupSuggest;
        /// <summary>
        /// Becomes true on the first timer update above ten seconds. Red is applied only after
        /// that.
        /// </summary>
        private bool canDoColorTimer;
        /// <summary>
        /// Keeps the time-out sound to one play per round. PrePlaying enter clears it.
        /// </summary>
        private bool timeOutStarted;
        /// <summary>
        /// Lets the bullet counter turn red just once each time bullets fall from positive to zero.
        /// </summary>
        private bool canDoColorBulletAmount;
        #endregion

        /// <summary>
        /// Looked up on every access, so it follows whichever camera is currently tagged main.
        /// </summary>
        private Camera CurrentCamera => Camera.main;

        #region Methods
        private void Awake()
        {
            // Turns on the graph's automatic Mermaid code building before any states are
            // registered.
            mainGraph.EnableAutoBuildMermaidCode();
            AddListeners();
            ConvertBossSpawnPointToWorldPoint();
        }

        private void Start()
        {
            // Clamps the serialized level before any component reads it. For example, 0 becomes 1.
            currentLevel = Mathf.Clamp(currentLevel, 1, TomatoCrazyModeDI.MAX_LEVEL);
            // The character, gun and jump scare all receive the same clamped level.
            tomatoCharacter.Init(currentLevel);
            gun.Init(currentLevel);
            jumpScare.Init(currentLevel);
            jumpScare.gameObject.SetActive(false);

            // Builds the graph last, after the components it drives are initialised.
            InitMainGraph();
        }

        // STATE INITIALIZE
        private void InitMainGraph()
        {
            // Lobby State
            State lobbyState = new State()
            {
                Name = "Lobby",
                Description = "State present for main lobby",
            };
            // Each state exposes events. Only the enter callbacks are wired here, except Playing,
            // which also uses exit and update.
            lobbyState.OnStateEnter.AddListener(Lobby_OnStateEnter);
            var pauseInLobbyState = new Transition()
            {
                Name = "Pause In Lobby",
                Description = "Use this if you want to lose level",
            };
            // This check passes only once time is at or below zero. The same transition returns
            // PrePlaying to Lobby and sends Playing to Pre Lose.
            pauseInLobbyState.onTransitionAbleCheck.AddListener(() =>
            {
                return remainingPlayingTime <= 0;
            });
            var playInLobbyState = new Transition()
            {
                Name = "Play In Lobby",
                Description = "Use this if you want to about to play level",
            };
            // Firing this transition refills the countdown before PrePlaying starts.
            playInLobbyState.onFire.AddListener(() =>
            {
                remainingPlayingTime = maxPlayingTime;
            });

            // PrePlaying State
            var preplayingState = new State()
            {
                Name = "PrePlaying",
                Description = "State appear when player get in mini game for prepare",
            };
            preplayingState.OnStateEnter.AddListener(PrePlaying_OnStateEnter);
            var finishPrePlayingState = new Transition()
            {
                Name = "Finish PrePlaying",
                Description = "Use this if you have played PrePlaying State",
            };
            // The boss is cloned asynchronously, so PrePlaying stays put until the generator's
            // `ActiveThreats` list holds at least one entry.
            finishPrePlayingState.onTransitionAbleCheck.AddListener(() => TomatoCrazyThreatGenerator.ActiveThreats.Count > 0);

            // Playing State
            var playingState = new State()
            {
                Name = "Playing",
                Description = "State appear when player start play mini game",
            };
            playingState.OnStateEnter.AddListener(Playing_OnStateEnter);
            playingState.OnStateExit.AddListener(Playing_OnStateExit);
            // The update callback drives the countdown and UI refresh every frame while Playing is
            // the current state.
            playingState.OnStateUpdate.AddListener(Playing_OnStateUpdate);
            var stopPlayingState = new Transition()
            {
                Name = "Stop Playing",
                Description = "Use this if you want to stop play mini game",
            };

            // No check is attached, so this route to Pre Win depends only on the graph's handling
            // of unchecked transitions.
            var playNextStreakState = new Transition()
            {
                Name = "Play Next Streak",
                Description = "Use this if you want to skip all street state",
            };

            // The win condition is the boss bar's current HP at or below zero, which is read from
            // the same data that PrePlaying filled.
            stopPlayingState.onTransitionAbleCheck.AddListener(() =>
            {
                var progressData = progressorBossHpBar.Data as NumberProgressableData<int>;
                return progressData.Data.currentValue <= 0;
            });

            // Win State
            var preWinState = new State()
            {
                Name = "Pre Win",
                Description = "State appear when player win mini game",
            };
            // Pre Win and Pre Lose only start coroutines. Those coroutines fire the follow-up
            // transitions themselves after their delays.
            preWinState.OnStateEnter.AddListener(PreWin_OnStateEnter);
            var finishPrewinState = new Transition()
            {
                Name = "Finish Pre Win",
                Description = "Use this if you have played Pre Win state",
            };

            var winState = new State()
            {
                Name = "Win",
                Description = "State appear when player win mini game",
            };
            winState.OnStateEnter.AddListener(Win_OnStateEnter);
            var exitWinState = new Transition()
            {
                Name = "Exit Win",
                Description = "Use this if you have played Win state",
            };

            // Lose State
            var preLoseState = new State()
            {
                Name = "Pre Lose",
                Description = "State appear when player lose mini game",
            };
            preLoseState.OnStateEnter.AddListener(PreLose_OnStateEnter);
            var finishPreLoseState = new Transition()
            {
                Name = "Finish Pre Lose",
                Description = "Use this if you have played Pre Lose state",
            };

            var loseState = new State()
            {
                Name = "Lose",
                Description = "State appear when player lose mini game",
            };
            loseState.OnStateEnter.AddListener(Lose_OnStateEnter);
            var exitLoseState = new Transition()
            {
                Name = "Exit Lose",
                Description = "Use this if you have played Lose state",
            };

            // Set States
            mainGraph.SetStates(new IState[]
            {
                lobbyState,
                preplayingState,
                playingState,
                preWinState,
                winState,
                preLoseState,
                loseState,
                pauseInLobbyState,
                finishPrePlayingState,
                stopPlayingState,
                playNextStreakState,
                playInLobbyState,
                finishPrewinState,
                exitWinState,
                finishPreLoseState,
                exitLoseState,
            },
            new StateHandle[]
            {
                new StateHandle()
                {
                    // Each handle maps a source state to its outgoing transition names and target
                    // states. The final argument sets Lobby as the starting state.
                    State = lobbyState.Name,
                    Handles = new List<HandleLink>()
                    {
                        new HandleLink(playInLobbyState.Name, preplayingState.Name),
                    }
                },
                new StateHandle()
                {
                    State = preplayingState.Name,
                    Handles = new List<HandleLink>()
                    {
                        new HandleLink(pauseInLobbyState.Name, lobbyState.Name),
                        new HandleLink(finishPrePlayingState.Name, playingState.Name),
                    },
                },
                new StateHandle()
                {
                    State = playingState.Name,
                    Handles = new List<HandleLink>()
                    {
                        new HandleLink(stopPlayingState.Name, preWinState.Name),
                        new HandleLink(playNextStreakState.Name, preWinState.Name),
                        new HandleLink(pauseInLobbyState.Name, preLoseState.Name),
                    },
                },
                new StateHandle()
                {
                    State = preWinState.Name,
                    Handles = new List<HandleLink>()
                    {
                        new HandleLink(finishPrewinState.Name, winState.Name),
                    }
                },
                new StateHandle()
                {
                    State = winState.Name,
                    Handles = new List<HandleLink>()
                    {
                        new HandleLink(exitWinState.Name, lobbyState.Name),
                    }
                },
                new StateHandle()
                {
                    State = preLoseState.Name,
                    Handles = new List<HandleLink>()
                    {
                        new HandleLink(finishPreLoseState.Name, loseState.Name),
                    }
                },
                new StateHandle()
                {
                    State = loseState.Name,
                    Handles = new List<HandleLink>()
                    {
                        new HandleLink(exitLoseState.Name, lobbyState.Name),
                    }
                }
            },
            lobbyState.Name);
        }
        #endregion

        #region FSM State
        // LOBBY
        // OnStateEnter
        private void Lobby_OnStateEnter()
        {
            // UI
            lobbyUI.SetActive(true);
            // Hides the playing HUD, which also covers the case of returning here straight from
            // Win or Lose.
            playingUI.SetActive(false);

            // Active character
            tomatoCharacter.gameObject.SetActive(true);
            // The gun appears only while Playing.
            gun.gameObject.SetActive(false);
        }

        // PRE PLAYING
        // OnStateEnter
        private void PrePlaying_OnStateEnter()
        {
            // UI
            lobbyUI.SetActive(false);
            // Shows the playing HUD before the boss spawns, so the timer and bullet readouts are
            // visible during PrePlaying.
            playingUI.SetActive(true);

            // Spawn Boss
            var threatGenerator = TomatoCrazyThreatGenerator.Instance;
            // The current level doubles as the boss index when looking up its HP.
            int bossThreatIndex = currentLevel;
            TomatoCrazyThreatWrapper bossPrefab = threatGenerator.bossThreatPrefab;
            // The spawn position is the boss marker's offset from the camera, and the camera
            // transform is passed with it to `CloneAsync`.
            Vector3 bossSpawnPosition = ConvertBossSpawnPointToWorldPoint();
            bossPrefab.CloneAsync(bossSpawnPosition, CurrentCamera.transform);

            // Init Progress Bar
            var progressData = progressorBossHpBar.Data as NumberProgressableData<int>;
            int maxBossHp = threatGenerator.GetBossHp(bossThreatIndex);
            // Default, max and current HP all start at the level's boss HP, so the bar begins
            // full. `Renew` then redraws it.
            progressData.Data.defaultValue = maxBossHp;
            progressData.Data.maxValue = maxBossHp;
            progressData.Data.currentValue = maxBossHp;
            progressorBossHpBar.Renew();
            // Clears the per-round time-out sound flag and refills time before the first timer UI
            // draw.
            timeOutStarted = false;
            remainingPlayingTime = maxPlayingTime;
            // Draws the timer and bullets once so the HUD shows values before the first Playing
            // update.
            UpdateTimerUI();
            UpdateBulletAmountUI();
        }

        // PLAYING
        // OnStateEnter
        private void Playing_OnStateEnter()
        {
            // Active Character
            tomatoCharacter.gameObject.SetActive(false);
            // Playing swaps the idle character for the active gun. Exit reverses this.
            gun.gameObject.SetActive(true);
            gun.StartPlay();
            // The jump scare's counting resumes only while Playing is active.
            jumpScare.ResumeCounting();
        }
        
        // OnStateExit
        private void Playing_OnStateExit()
        {
            // Inactive Character
            tomatoCharacter.gameObject.SetActive(true);
            // Exit is also called directly by `ReplayGame` and `PlayNextLevel` to reset visuals
            // before the lobby transition.
            gun.gameObject.SetActive(false);
            gun.StopPlay();
            jumpScare.ResumeCounting();
            // The jump scare is hidden when Playing ends, whatever the outcome.
            jumpScare.gameObject.SetActive(false);
        }
        
        // OnStateUpdate
        private void Playing_OnStateUpdate()
        {
            // Update playing time
            if (!isPausePlayingTime)
                remainingPlayingTime -= Time.deltaTime;

            // Handle color timer
            UpdateTimerUI();

            // Update bullet amount
            UpdateBulletAmountUI();

            // Update boss hp bar
            progressorBossHpBar.Renew();
        }

        // PRE WIN
        // OnStateEnter
        private void PreWin_OnStateEnter()
        {
            // Each outcome state only launches its coroutine, so the enter callback returns
            // immediately and the graph stays in that state until the coroutine changes it.
            StartCoroutine(PreWinRoutine());
        }

        // WIN
        // OnStateEnter
        private void Win_OnStateEnter()
        {
            StartCoroutine(WinRoutine());
        }

        // PRE LOSE
        // OnStateEnter
        private void PreLose_OnStateEnter()
        {
            StartCoroutine(PreLoseRoutine());
        }

        // LOSE
        // OnStateEnter
        private void Lose_OnStateEnter()
        {
            StartCoroutine(LoseRoutine());
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Returns the vector from the camera to the spawn marker. For example, a marker at
        /// (0,2,10) with the camera at (0,1,-10) gives (0,1,20).
        /// </summary>
        private Vector3 ConvertBossSpawnPointToWorldPoint()
        {
            var from = bossSpawnPoint.position;
            var to = CurrentCamera.transform.position;
            return from - to;
        }

        private void UpdateTimerUI()
        {
            // Formats the seconds as minutes and seconds. For example, 75.4 seconds displays as
            // "01:15".
            TimeSpan remainingTime = TimeSpan.FromSeconds(remainingPlayingTime);
            textPlayingTimer.text = remainingTime.ToString(@"mm\:ss").PadLeft(2, '0');
            // The fill ratio falls linearly. For example, 30 seconds left of 60 gives 0.5.
            imagePlayingTimer.fillAmount = remainingPlayingTime / maxPlayingTime;

            // This is true for the whole second in which the truncated time is a multiple of 15
            // (for example 45.7 truncates to 45), so the warning re-triggers every call during
            // that second.
            bool hasSuggestInt = (int)remainingPlayingTime % 15 == 0;
            // Turns the timer red for the last ten seconds. Any call above ten seconds resets the
            // red, arms the colouring and re-arms the one-time warning.
            if (remainingPlayingTime <= 10 && canDoColorTimer)
                imagePlayingTimer.color = Color.red;
            else
            {
                canDoColorTimer = true;
                showedPopupSuggest = false;
                imagePlayingTimer.color = Color.white;
            }
            // The warning text shows on every 15-second mark and once on entering the last ten
            // seconds. Each showing schedules its own hide.
            if (hasSuggestInt ||
                (remainingPlayingTime <= 10 && !showedPopupSuggest))
            {
                showedPopupSuggest = true;
                textTimeout.gameObject.SetActive(true);
                if (!timeOutStarted)
                {
                    // The time-out sound plays on the first warning of a round and never again
                    // until PrePlaying resets the flag.
                    AudioManager.Instance.PlaySfx(timeOutSfx);
                    timeOutStarted = true;
                }

                // Schedules hiding the warning text through `MonoManager.Invoke` with a value of
                // 1, so repeated showings each queue another hide.
                MonoManager.Invoke(1, () =>
                {
                    textTimeout.gameObject.SetActive(false);
                });
            }

            // `OnTimeOut` is called on every timer update once time reaches zero or below.
            if (remainingPlayingTime <= 0)
            {
                OnTimeOut();
            }
        }

        private void UpdateBulletAmountUI()
        {
            // Shows negative bullet totals as 0. For example, -3 displays "0".
            textCurrentBulletAmount.text = $"{Mathf.Clamp(gun.TotalBullets, 0, int.MaxValue)}";
            // Red applies once per drop to zero. The flag is re-armed only while bullets are above
            // zero.
            if (gun.TotalBullets <= 0 && canDoColorBulletAmount)
            {
                textCurrentBulletAmount.color = Color.red;
                canDoColorBulletAmount = false;
            }
            else if (gun.TotalBullets > 0)
            {
                canDoColorBulletAmount = true;
                // The normal counter colour, restored whenever bullets are above zero.
                textCurrentBulletAmount.color = new Color(0.5058824f, 0.2f, 0);
            }
        }
        #endregion

        #region Listener
        private void ButtonBack_OnClick()
        {
            // Saves before leaving, so progress is stored before the Home scene loads with its
            // loading screen.
            SaveGame.Save();
            SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home);
        }

        // POPUP LOSE
        private void PopupLose_ClickReplay()
        {
            // Replay goes straight back through the lobby transition with the same level.
            ReplayGame();
            popupLose.gameObject.SetActive(false);
        }

        private void PopupLose_ClickHome()
        {
            BackToHome();
            popupLose.gameObject.SetActive(false);
        }

        // POPUP WIN
        private void PopupWin_ClickNext()
        {
            // The next level is entered through the same lobby transition as a replay, after the
            // level is raised.
            PlayNextLevel();
            popupWin.gameObject.SetActive(false);
        }

        private void PopupWin_ClickHome()
        {
            BackToHome();
            popupWin.gameObject.SetActive(false);
        }

        // BUTTON ADD TIME BY ADS
        private void ButtonAddPlayingTimeByAds_OnClick()
        {
            // The reward applies only when the rewarded ad reports success. A failed or skipped ad
            // leaves the button visible for another try.
            AdsManager.Rewarded.Show(modeName, "add_time_mini_game").Done(result =>
            {
                if (!result.Success) return;
                // Hiding the button limits this reward to once per round. Replay and next level
                // show it again.
                buttonAddPlayingTimeByAds.gameObject.SetActive(false);
                remainingPlayingTime += playingTimeAddByAds;
            });
        }

        // BUTTON ADD BULLET BY ADS
        private void ButtonAddBulletByAds_OnClick()
        {
            // Same pattern as the time reward, but it adds bullets to the gun.
            AdsManager.Rewarded.Show(modeName, "add_bullet_mini_game").Done(result =>
            {
                if (!result.Success) return;
                buttonAddBulletByAds.gameObject.SetActive(false);
                gun.AddBullet(bulletsAddByAds);
            });
        }

        // FUNC
        // REPLAY GAME (LOSE)
        private void ReplayGame()
        {
            // Resets the character, gun and jump scare before firing "Play In Lobby", whose fire
            // handler refills time.
            Playing_OnStateExit();
            mainGraph.ChangeState("Play In Lobby");
            popupLose.gameObject.SetActive(false);
            buttonAddPlayingTimeByAds.gameObject.SetActive(true);
            buttonAddBulletByAds.gameObject.SetActive(true);
        }

        // PLAY NEXT LEVEL (WIN)
        private void PlayNextLevel()
        {
            Playing_OnStateExit();
            // Raises the level but never past the maximum. For example, at the maximum level the
            // level stays the same.
            currentLevel = Mathf.Min(currentLevel + 1, TomatoCrazyModeDI.MAX_LEVEL);
            // Only the gun is re-initialised for the new level here. The boss HP follows
            // `currentLevel` at the next PrePlaying.
            gun.Init(currentLevel);
            mainGraph.ChangeState("Play In Lobby");
            popupWin.gameObject.SetActive(false);
            buttonAddPlayingTimeByAds.gameObject.SetActive(true);
            buttonAddBulletByAds.gameObject.SetActive(true);
        }

        // BACK TO HOME (COMMON)
        private void BackToHome()
        {
            // Fires the transition by name. Its check passes only while the countdown is at or
            // below zero.
            mainGraph.ChangeState("Pause In Lobby");
        }
        #endregion

        #region Animation
        // JUMP SCARE (AND PRE LOSE)
        private IEnumerator PreLoseRoutine()
        {
            // Blocks gun input for the whole lose sequence until the interstitial closes.
            gun.InputDisabled = true;

            // Remove AddTimeByAds
            buttonAddPlayingTimeByAds.gameObject.SetActive(false);

            // Jump Scare
            if (remainingPlayingTime <= 0)
            {
                // On time-out the jump scare plays for 0.9 seconds, then is deactivated for one
                // frame and reactivated.
                jumpScare.gameObject.SetActive(true);
                jumpScare.StartJump();
                yield return new WaitForSeconds(0.9f);
                jumpScare.gameObject.SetActive(false);
                yield return null;
                jumpScare.gameObject.SetActive(true);
            }
            else
            {
                // When the loss is not a time-out, the jump scare's counting is stopped instead.
                jumpScare.StopCounting();
            }

            // Show interstitial ads
            bool interstitialClosed = false;
            // The completion callback records the ad result and sets the flag the coroutine waits
            // on. It also hides the jump scare.
            ShowInterstitialResult interstitialResult = default(ShowInterstitialResult);
            AdsManager.Interstitial.Show(null, modeName, "gunner_lose_finish").SetOnFinishWork((result) =>
                {
                    interstitialResult = result.Result;
                    interstitialClosed = true;
                    jumpScare.gameObject.SetActive(false);
                });
            // The coroutine waits here for as long as the ad takes to finish or fail.
            yield return new WaitUntil(() => interstitialClosed);
            gun.InputDisabled = false;

            // A failed interstitial adds a 2-second pause, so the lose flow keeps a visible delay
            // without an ad.
            if (interstitialResult == ShowInterstitialResult.Failed)
            {
                yield return new WaitForSeconds(2f);
            }

            gun.StopPlay();
            yield return new WaitForSeconds(1f);
            gun.gameObject.SetActive(false);
            // After a further 1-second pause with the gun stopped and hidden, the graph moves on
            // to Lose.
            mainGraph.ChangeState("Finish Pre Lose");
        }

        // PRE WIN
        private IEnumerator PreWinRoutine()
        {
            // Holds Pre Win for 2 seconds before moving on to Win.
            yield return new WaitForSeconds(2f);
            mainGraph.ChangeState("Finish Pre Win");
        }

        // WIN
        private IEnumerator WinRoutine()
        {
            gun.StopPlay();

            // Sfx
            AudioManager.Instance.PlaySfx(winSfx);
            // The count must be read before `DestroyAllThreat` clears the threats. For example, 2
            // active threats give 20 coins.
            int numberCharacterDead = TomatoCrazyThreatGenerator.ActiveThreats.Count;
            int totalCoinReward = coinReward_Win * numberCharacterDead;
            TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoCrazy);
            // Adds the coins to the displayer and records the win for tracking.
            coinDisplayer.Add(totalCoinReward);
            yield return new WaitForSeconds(0.5f);

            gun.gameObject.SetActive(false);
            // Clears threats only after the 0.5-second pause following the reward.
            TomatoCrazyThreatGenerator.DestroyAllThreat();

            // Show Popup
            popupWin.Show(
                coin: totalCoinReward,
                bullet: gun.TotalBullets,
                playingTime: (int)remainingPlayingTime);

            // The popup stays open while the graph returns to Lobby 0.7 seconds later. Its buttons
            // then drive the next transition.
            yield return new WaitForSeconds(0.7f);
            mainGraph.ChangeState("Exit Win");
        }

        // LOSE
        private IEnumerator LoseRoutine()
        {
            // Clear all threats
            TomatoCrazyThreatGenerator.DestroyAllThreat();

            // Show Popup
            popupLose.Show(0);

            // Shows the lose popup with 0, then returns to Lobby after 0.5 seconds. The popup
            // stays up for replay or home.
            yield return new WaitForSeconds(0.5f);
            mainGraph.ChangeState("Exit Lose");
        }
        #endregion
    }
}
