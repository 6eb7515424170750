/*
 * Runs one timed round of a trap-dodging mini-game. It picks a trap row by the current wave and
 * draws a round length from it, then runs two coroutines side by side: a per-second countdown that
 * calls OnWin when time runs out during play, and a spawner that adds a weighted random trap
 * whenever at most one spawned trap is still alive. The trapsSpawned list is shared by the
 * spawner, the help button and the win burst. A PlayerPrefs flag "WinLemonTrap" is set to 0 at
 * start and to 1 in OnWin, and BackToHome reads it to decide whether to advance the wave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lemon;
using LemonTrap.GameDataTable;
using DataSystem.Money;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.SaveGameSystem;
using VelvaLin.AudioSystem;
using Image = UnityEngine.UI.Image;
using Button = UnityEngine.UI.Button;
using Random = UnityEngine.Random;

namespace LemonTrap.UI
{
    public class LemonTrapManager : LemonManager
    {
        private int maxTime;
        [SerializeField] private Button helpButton;
        [SerializeField] private PlayerMove playerMove;
        [SerializeField] private Image overlayRed;
        /// <summary>
        /// Each read builds a fresh list from trapsSpawned, never null, leaving out destroyed
        /// objects because Unity's overloaded == makes them compare equal to null.
        /// </summary>
        private List<GameObject> allTrapLive => trapsSpawned.FindAll(trap => trap != null);
        private readonly List<GameObject> trapsSpawned = new List<GameObject>();
        private LemonTrapTable levelConfig => LemonTrapTable.Instance;
        [SerializeField] private ThemeGame themeCurrent;
        [SerializeField] private GameObject buttonReplay, screenWin, screenWinIncentify, screenLose, screenLoseIncentify, screenHomeIncentify;
        public SpriteRenderer bg;
        private int currentTime;
        
        private LemonTrapRow trapConfigCurrent;

        /// <summary>
        /// Seconds counted by TimeCount. It is also read by the spawner to stop spawning once it
        /// passes maxTime.
        /// </summary>
        public int CurrentTime { get => currentTime; set => currentTime = value; }

        public override void Start()
        {
            base.Start();
            // Clearing first leaves this method as the only runtime listener, so one click runs
            // the help action once.
            helpButton.onClick.RemoveAllListeners();
            helpButton.onClick.AddListener(OnClickHelpButton);
        }

        public override IEnumerator DelayStartGame()
        {
            yield return new WaitForEndOfFrame();
            StartGame();
        }

        /// <summary>
        /// The help action clears enemies through the base class, then removes the one trap nearest
        /// the player.
        /// </summary>
        private void OnClickHelpButton()
        {
            DestroyAllEnemy();
            ApplyDestroyTrap();
        }

        private void ApplyDestroyTrap()
        {
            if (allTrapLive == null || allTrapLive.Count == 0) return;
            // Takes the position of the fourth ancestor of the PlayerMove transform, so this needs
            // that hierarchy depth.
            var playerPos = playerMove.transform.parent.parent.parent.parent.position;
            var nearest = allTrapLive[0];
            foreach (var trap in allTrapLive)
            {
                if (trap == null) continue;
                // With >= a later trap at equal distance replaces the current pick. For example,
                // with traps at distances 2, 1, 1, the third one wins.
                if (nearest == null || Vector2.Distance(nearest.transform.position, playerPos) >=
                    Vector2.Distance(trap.transform.position, playerPos))
                {
                    nearest = trap;
                }
            }
            if (nearest == null) return;
            allTrapLive.Remove(nearest);
            Destroy(nearest);
        }

        public override void StartGame()
        {
            
            Debug.Log(String.Join("__",levelConfig.trapLevels));
            // Indexes 0 to 2 are read here and below, so trapLevels needs at least three entries.
            Debug.Log("level config 3: " + levelConfig.trapLevels[0] + ", level config 6: "+levelConfig.trapLevels[1]+ ", level config 9: "+levelConfig.trapLevels[2]);
            var trapIdCurrent = levelConfig.trapLevels[0];
            // Waves 1 to 5 use trapLevels[0], 6 to 8 use [1], and 9 and up use [2]. For example,
            // wave 7 gets trapLevels[1].
            if (LemonTrapDI.GetCurrentWave() >= 9) 
                trapIdCurrent = levelConfig.trapLevels[2];
            else if (LemonTrapDI.GetCurrentWave() >= 6)
                trapIdCurrent = levelConfig.trapLevels[1];
            
            trapConfigCurrent = LemonTrapTable.Instance.GetTable(new int[] { trapIdCurrent })[0];
            // The round length in whole seconds, drawn between the row's TimeFrom and TimeTo.
            maxTime = Mathf.RoundToInt(Random.Range(trapConfigCurrent.TimeFrom, trapConfigCurrent.TimeTo));
            // Resetting to 0 keeps a previous round's win from reaching this round's BackToHome.
            PlayerPrefs.SetInt("WinLemonTrap", 0);
            base.StartGame();
            StartCoroutine(TimeCount());
            StartCoroutine(TrapInstantiate());
        }

        private IEnumerator TimeCount()
        {
            // Trace with maxTime 3 and CurrentTime starting at 0: the text shows 3, 2, 1, 0 a
            // second apart. CurrentTime then reaches 4, the loop ends and the win follows.
            while (CurrentTime <= maxTime)
            {
                CurrentTime += 1;

                if (LemonGameState != LemonState.PLAY)
                {
                    // After any non-play phase the count restarts at 0, so the next display shows
                    // maxTime + 1 and the full countdown runs again.
                    yield return new WaitUntil(() => LemonGameState == LemonState.PLAY);
                    CurrentTime = 0;
                }
                timeText.text = (maxTime + 1 - CurrentTime).ToString();
                // Realtime waits keep the countdown independent of Time.timeScale.
                yield return new WaitForSecondsRealtime(1f);
                Debug.Log(CurrentTime);
            }
            // No win is declared if the state left PLAY during the final wait.
            if (LemonGameState == LemonState.PLAY)
                OnWin();
        }

        private IEnumerator TrapInstantiate()
        {
            while (true)
            {
                // Falls back to 0.7 s between spawn checks when no GameplayConfig instance exists.
                var delay = GameplayConfig.instance != null ? GameplayConfig.instance.trapTimeAppear : 0.7f;
                yield return new WaitForSecondsRealtime(delay);
                // Spawning happens only while at most one trap is alive. Each spawn breaks back to
                // the outer loop, so live traps build up to two at one per delay.
                if (allTrapLive == null || allTrapLive.Count <= 1)
                {
                    if (LemonGameState == LemonState.PLAY &&
                        CurrentTime <= maxTime)
                    {
                        while (true)
                        {
                            if (LemonGameState != LemonState.PLAY ||
                                CurrentTime > maxTime)
                            {
                                yield break;
                            }

                            int amountTrap = 0;
                            // Sums the five weights into the total that the draw below is taken
                            // over.
                            for (int i = 0; i < 5; i++)
                            {
                                if (i == 0)
                                    amountTrap += trapConfigCurrent.TrapKnife;
                                if (i == 1)
                                    amountTrap += trapConfigCurrent.TrapMeteorite;
                                if (i == 2)
                                    amountTrap += trapConfigCurrent.TrapSaw;
                                if (i == 3)
                                    amountTrap += trapConfigCurrent.TrapFire;
                                if (i == 4)
                                    amountTrap += trapConfigCurrent.TrapLaser;
                            }

                            // The integer Random.Range excludes its max, so rand runs from 0 to
                            // amountTrap - 1. Example weights: knife 2, meteorite 3, saw 0, fire
                            // 1, laser 4, for a total of 10. A rand of 4 misses knife, becomes 2
                            // and picks meteorite. A rand of 9 steps down 7, 4, 4, 3 and picks
                            // laser.
                            var rand = Random.Range(0, amountTrap);

                            if (rand < trapConfigCurrent.TrapKnife)
                            {
                                SpawnTrap(PoolItemType.TrapKnife1Item);
                                // Only knife and meteorite spawns play a sound, and the clip is
                                // loaded from Resources on every spawn.
                                AudioManager.Instance.PlaySfx(Resources.Load<AudioAsset>("3/KitaArrow"));
                                break;
                            }

                            rand = rand - trapConfigCurrent.TrapKnife;

                            if (rand < trapConfigCurrent.TrapMeteorite)
                            {
                                SpawnTrap(PoolItemType.Trap_meteorite_itemItem);
                                AudioManager.Instance.PlaySfx(Resources.Load<AudioAsset>("3/KitaThunder"));
                                break;
                            }

                            rand = rand - trapConfigCurrent.TrapMeteorite;

                            if (rand < trapConfigCurrent.TrapSaw)
                            {
                                SpawnTrap(PoolItemType.TrapRawItem);
                                break;
                            }

                            rand = rand - trapConfigCurrent.TrapSaw;

                            if (rand < trapConfigCurrent.TrapFire)
                            {
                                SpawnTrap(PoolItemType.TrapFireItem);
                                break;
                            }

                            rand = rand - trapConfigCurrent.TrapFire;

                            if (rand < trapConfigCurrent.TrapLaser)
                            {
                                SpawnTrap(PoolItemType.TrapLaserItem);
                                break;
                            }

                            // Reached only when no bucket matched, for example when all five
                            // weights are 0: Random.Range(0, 0) returns 0 and every test 0 < 0
                            // fails.
                            yield return new WaitUntil(() => allTrapLive != null && allTrapLive.Count > 1);
                        }
                    }
                    else
                    {
                        // Idles until play resumes with time left, then re-checks from the top.
                        yield return new WaitUntil(() => LemonGameState == LemonState.PLAY &&
                                                         CurrentTime <= maxTime);
                    }
                }
                else
                {
                    // Waits while two or more traps are alive.
                    yield return new WaitUntil(() => allTrapLive == null || allTrapLive.Count <= 1);
                }
            }
        }

        /// <summary>Spawns a trap from its pool and counts it live.</summary>
        private void SpawnTrap(PoolItemType poolItemType)
        {
            // The pool is looked up by the enum member's name, so pool names must match
            // PoolItemType names.
            trapsSpawned.Add(PoolExtensions.FindPool(poolItemType.ToString()).Spawn(null, false));
        }

        public void SetColorBg()
        {
            // A theme without a case leaves bg's color unchanged.
            switch (themeCurrent)
            {
                case ThemeGame.Wind:
                    bg.color = Color.blue;
                    break;
                case ThemeGame.Land:
                    bg.color = new Color(0.47843137254f, 0.35294117647f, 0.2509803921f);
                    break;
                case ThemeGame.Fire:
                    bg.color = Color.red;
                    break;
                case ThemeGame.Rock:
                    bg.color = Color.gray;
                    break;
                case ThemeGame.Water:
                    bg.color = Color.Lerp(Color.blue, Color.cyan, 0.1f);
                    break;
            }
        }

        public override void OnWin()
        {
            base.OnWin();
            
            StartCoroutine(START_WIN());
            
            buttonReplay.SetActive(false);
            
            // Both result screens and the home panel are hidden and made non-interactive.
            // screenWinIncentify only loses interactivity and keeps its alpha.
            screenWin.GetComponent<CanvasGroup>().alpha = 0f;
            screenWin.GetComponent<CanvasGroup>().interactable = false;
            
            screenWinIncentify.GetComponent<CanvasGroup>().interactable = false;
            
            screenLose.GetComponent<CanvasGroup>().alpha = 0f;
            screenLose.GetComponent<CanvasGroup>().interactable = false;
            
            screenHomeIncentify.GetComponent<CanvasGroup>().alpha = 0f;
            screenHomeIncentify.GetComponent<CanvasGroup>().interactable = false;
            
            StartCoroutine(DelayReStart());
            // The flag must be set before DelayReStart calls BackToHome 1.5 s later, which uses it
            // to advance the wave.
            PlayerPrefs.SetInt("WinLemonTrap", 1);
            // The flag was set to 1 just above, so the label passed here is always "win".
            AdsManager.Interstitial.Show(null, "LemonTrap", IsWinSaved() ? "win" : "lose");
        }

        public override void OnLose()
        {
            base.OnLose();
            
            // The end sound plays alone because all other sounds are stopped first.
            AudioManager.Instance.StopAllSounds();
            AudioManager.Instance.PlaySfx(Resources.Load<AudioAsset>("TRAP/End"));
            
            buttonReplay.SetActive(false);
            
            screenWin.GetComponent<CanvasGroup>().alpha = 0f;
            screenWin.GetComponent<CanvasGroup>().interactable = false;
            
            screenWinIncentify.GetComponent<CanvasGroup>().interactable = false;
            
            screenLose.GetComponent<CanvasGroup>().alpha = 0f;
            screenLose.GetComponent<CanvasGroup>().interactable = false;
            
            screenLoseIncentify.GetComponent<CanvasGroup>().alpha = 0f;
            screenLoseIncentify.GetComponent<CanvasGroup>().interactable = false;
            
            screenHomeIncentify.GetComponent<CanvasGroup>().alpha = 0f;
            screenHomeIncentify.GetComponent<CanvasGroup>().interactable = false;
            
            // The flag stays at 0 from StartGame, so BackToHome pays coins but does not advance
            // the wave.
            StartCoroutine(DelayReStart());
            AdsManager.Interstitial.Show(null, "LemonTrap", "lose");
        }

        /// <summary>The traps left burst one after another.</summary>
        private IEnumerator START_WIN()
        {
            // allTrapLive is evaluated once, so the loop walks a snapshot. The null check skips
            // traps destroyed during the 0.1 s gaps.
            foreach (var trap in allTrapLive)
            {
                if (trap != null)
                    trap.GetComponent<TrapBase>().DestroyTrap();
                yield return new WaitForSeconds(0.1f);
            }
        }

        private IEnumerator DelayReStart()
        {
            yield return new WaitForSecondsRealtime(1.5f);
            BackToHome();
        }

        public override void BackToHome()
        {
            // The flag is read first, before the base class and deactivation run.
            bool isWin = PlayerPrefs.GetInt("WinLemonTrap") == 1;
            base.BackToHome();
            // Deactivating the GameObject stops the coroutines started on it, which ends TimeCount
            // and TrapInstantiate. The rest of this method still runs.
            gameObject.SetActive(false);
            
            MoneyDI.PlusMoney(MoneyType.Coin, rewardBonus, "LemonTrap", "in_game");
            // Zeroing rewardBonus after paying it means a later call pays nothing for this round.
            rewardBonus = 0;
            
            if(isWin)
                LemonTrapDI.UpWaveData();
        }
        
        private bool IsWinSaved()
        {
            return PlayerPrefs.GetInt("WinLemonTrap") == 1;
        }

        private void OnRewardedAdFinished(WaitToken<ShowRewardedResult> wt)
        {
            // A successful rewarded ad continues the round. Any other result returns home as a
            // loss unless the flag was already set.
            if (wt.GetResult.Success)
            {
                OnContinuePlayGame();
            }
            else
            {
                BackToHome();
            }
        }
    }
}
