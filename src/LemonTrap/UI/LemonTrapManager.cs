using System;
using System.Collections;
using System.Collections.Generic;
using Lemon;
using LemonTrap.GameDataTable;
using TabSystem.VelvaLinTabSystem.Runtime.Android;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.SaveGameSystem;
using VelvaLinAdsSystem.Runtime.Unity;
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
        private List<GameObject> allTrapLive;
        public SpriteRenderer bg;
        private int currentTime;
        
        private LemonTrapRow trapConfigCurrent;

        public int CurrentTime { get => currentTime; set => currentTime = value; }

        public override void Start()
        {
            base.Start();
            helpButton.onClick.RemoveAllListeners();
            helpButton.onClick.AddListener(OnClickHelpButton);
        }

        public override IEnumerator DelayStartGame()
        {
            yield return new WaitForEndOfFrame();
            StartGame();
        }

        private void OnClickHelpButton()
        {
            DestroyAllEnemy();
            ApplyDestroyTrap();
        }

        private void ApplyDestroyTrap()
        {
            if (allTrapLive == null || allTrapLive.Count == 0) return;
            var playerPos = playerMove.transform.parent.parent.parent.parent.position;
            var nearest = allTrapLive[0];
            foreach (var trap1 in allTrapLive)
            {
                if (trap1 == null) continue;
                if (nearest == null || Vector2.Distance(nearest.transform.position, playerPos) >=
                    Vector2.Distance(trap1.transform.position, playerPos))
                {
                    nearest = trap1;
                }
            }
            if (nearest == null) return;
            allTrapLive.Remove(nearest);
            Destroy(nearest);
        }

        public override void StartGame()
        {
            
            Debug.Log(String.Join("__",levelConfig.trapLevels));
            Debug.Log("level config 3: " + levelConfig.trapLevels[0] + ", level config 6: "+levelConfig.trapLevels[1]+ ", level config 9: "+levelConfig.trapLevels[2]);
            var trapIdCurrent = levelConfig.trapLevels[0];
            if (gameSession.Level.CurrentValue >= 9) 
                trapIdCurrent = levelConfig.trapLevels[2];
            else if (gameSession.Level.CurrentValue >= 6)
                trapIdCurrent = levelConfig.trapLevels[1];
            
            trapConfigCurrent = LemonTrapTable.Instance.GetTable(new int[] { trapIdCurrent })[0];
            base.StartGame();
            GameWrapper.StartCoroutineEx(TimeCount());
            GameWrapper.StartCoroutineEx(TrapInstantiate());
        }

        private IEnumerator TimeCount()
        {
            while (CurrentTime <= maxTime)
            {
                CurrentTime += 1;

                if (gameSession.GameState.CurrentValue != GameState.Play)
                {
                    yield return new WaitUntil(() => gameSession.GameState.CurrentValue == GameState.Play);
                    CurrentTime = 0;
                }
                yield return new WaitForSecondsRealtime(1f);
                Debug.Log(CurrentTime);
            }
        }

        private IEnumerator TrapInstantiate()
        {
            while (true)
            {
                var delay = GameplayConfig.instance != null ? GameplayConfig.instance.trapTimeAppear : 0.7f;
                yield return new WaitForSecondsRealtime(delay);
                if (allTrapLive == null || allTrapLive.Count <= 1)
                {
                    if (gameSession.GameState.CurrentValue == GameState.Play &&
                        !gameSession.PlayWin.CurrentValue)
                    {
                        while (true)
                        {
                            if (gameSession.GameState.CurrentValue != GameState.Play ||
                                gameSession.PlayWin.CurrentValue)
                            {
                                yield break;
                            }

                            int amountTrap = 0;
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

                            var rand = Random.Range(0, amountTrap);

                            if (rand < trapConfigCurrent.TrapKnife)
                            {
                                GameWrapper.spawnerTrap.SpawnTrap(PoolItemType.TrapKnife1Item);
                                SoundManager.PlayOneShot("3/KitaArrow");
                                break;
                            }

                            rand = rand - trapConfigCurrent.TrapKnife;

                            if (rand < trapConfigCurrent.TrapMeteorite)
                            {
                                GameWrapper.spawnerTrap.SpawnTrap(PoolItemType.Trap_meteorite_itemItem, 0);
                                SoundManager.PlayOneShot("3/KitaThunder");
                                break;
                            }

                            rand = rand - trapConfigCurrent.TrapMeteorite;

                            if (rand < trapConfigCurrent.TrapSaw)
                            {
                                GameWrapper.spawnerTrap.SpawnTrap(PoolItemType.TrapRawItem);
                                break;
                            }

                            rand = rand - trapConfigCurrent.TrapSaw;

                            if (rand < trapConfigCurrent.TrapFire)
                            {
                                GameWrapper.spawnerTrap.SpawnTrap(PoolItemType.TrapFireItem);
                                break;
                            }

                            rand = rand - trapConfigCurrent.TrapFire;

                            if (rand < trapConfigCurrent.TrapLaser)
                            {
                                GameWrapper.spawnerTrap.SpawnTrap(PoolItemType.TrapLaserItem);
                                break;
                            }

                            yield return new WaitUntil(() => allTrapLive != null && allTrapLive.Count > 1);
                        }
                    }
                    else
                    {
                        yield return new WaitUntil(() => gameSession.GameState.CurrentValue == GameState.Play &&
                                                         !gameSession.PlayWin.CurrentValue);
                    }
                }
                else
                {
                    yield return new WaitUntil(() => allTrapLive == null || allTrapLive.Count <= 1);
                }
            }
        }

        public void SetColorBg()
        {
            switch (GameWrapper.spawnerTrap.themeCurrent)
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
            
            screenWin.GetComponent<CanvasGroup>().alpha = 0f;
            screenWin.GetComponent<CanvasGroup>().interactable = false;
            
            screenWinIncentify.GetComponent<CanvasGroup>().interactable = false;
            
            screenLose.GetComponent<CanvasGroup>().alpha = 0f;
            screenLose.GetComponent<CanvasGroup>().interactable = false;
            
            screenHomeIncentify.GetComponent<CanvasGroup>().alpha = 0f;
            screenHomeIncentify.GetComponent<CanvasGroup>().interactable = false;
            
            StartCoroutine(DelayReStart());
            AdsAgent.ShowLemonStoreInterstitial(IsWinSaved());
        }

        public override void OnLose()
        {
            base.OnLose();
            
            SoundManager.SetReverbPreset("LoseSound");
            SoundManager.PlayOneShot("TRAP/End");
            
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
            
            StartCoroutine(DelayReStart());
            AdsAgent.ShowLemonStoreInterstitial(OnRewardedAdFinished);
        }

        private IEnumerator DelayReStart()
        {
            yield return new WaitForSecondsRealtime(1.5f);
            BackToHome();
        }

        public override void BackToHome()
        {
            bool isWin = PlayerPrefs.GetInt("WinLemonTrap") == 1;
            UIManager.instance.HomeShow();
            gameObject.SetActive(false);
            
            UIManager.instance.homeScreen.coin.InGameUpdateMoney(1, gameSession.costCoinInGame.Value);
            gameSession.costCoinInGame.Value = 0;
            
            if(isWin)
                gameSession.Level.Value = gameSession.Level.CurrentValue + 1;
        }
        
        private bool IsWinSaved()
        {
            return PlayerPrefs.GetInt("WinLemonTrap") == 1;
        }

        private void OnRewardedAdFinished(WaitToken<ShowRewardedResult> wt)
        {
            if (wt.GetResult.Success)
            {
                OnWin();
            }
            else
            {
                TabSystemAndroid.FinishGame(0);
            }
        }
    }
}
