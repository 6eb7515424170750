using DG.Tweening;
using MoneyDisplayerSystem;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.AnalyticSystem;
using VelvaLin.AudioSystem;
using VelvaLin.Framework;
using VelvaLin.FsmSystem;
using VelvaLin.Utilities;

namespace TomatoFeeding
{
    public partial class TomatoFeedingMode : MonoBehaviour
    {
        // Panel
        [SerializeField] private FsmGraph mainGraph;
        [SerializeField] private FoodPicker foodPicker;
        [SerializeField] private TomatoFeedingCharacter tomatoCharacter;
        [SerializeField] private DishManager dishManager;
        [SerializeField] private FoodBlender foodBlender;
        [SerializeField] private MissionItemManager missionItemManager;

        [SerializeField] private Food foodPrefab;

        [SerializeField] private int requestPoint;
        [SerializeField] private int maxAngry;
        [SerializeField] private int currentLevel;

        [Header("Dark and Light")] 
        [SerializeField] private GameObject dark;
        
        [SerializeField] private GameObject maskForFoods;
        
        [Header("Retro")] 
        [SerializeField] private TextMeshProUGUI textLevel;
        [SerializeField] private TextMeshProUGUI textPoint;
        [SerializeField] private TextMeshProUGUI textAngry;

        [SerializeField] private MoneyDisplayer coinDisplayer;
        [SerializeField] private Transform emissionCoinPoint;
        
        [SerializeField] private Button buttonShop;
        [SerializeField] private Button buttonBack;

        [Header("Popup")]
        [SerializeField] private PopupLoseTomatoFeedingMode popupLose;
        [SerializeField] private JumpScare jumpScare;

        [SerializeField]
        [Header("Popup")]
        private PopupWinTomatoFeedingMode popupWin;
        
        [SerializeField]
        [Header("Tutorial")]
        private GameObject handTutorial;

        [SerializeField]
        [Header("Audio")]
        private AudioAsset bgMusic;

        [SerializeField]
        private AudioAsset winSfx;

        private const string modeName = "tomato_feeding_mode";
        
        // State
        private const string STATE_NAME_make_request = "make_request";
        
        // Trigger
        private const string TRIGGER_wrong_food = "wrong_food";
        private const string TRIGGER_right_food = "right_food";
        
        private const int COIN_PER_RIGHT_FOOD = 10;
        
        private int currentPoint;
        private int currentAngry;

        private Food foodPicked;

        private MissionType currentMissionType = MissionType.NONE;

        private AudioSourceController ascBgMusic;

        [HideInInspector] public bool tutorialActive;
        bool tomatoSpeak = false;

        Camera CurrentCamera => Camera.main;
        
        #region Lifecycle

        private void Awake()
        {
            InitMainGraph();
        }

        void Start()
        {
        }
        #endregion

        #region Init

        private void InitMainGraph()
        {
            // Lobby_____________________________________
            mainGraph.OnStateEnter += Lobby_OnStateEnter;
            
            // CreateRequest_____________________________
            mainGraph.OnStateEnter += CreateRequest_OnStateEnter;
            
            // MakeRequest_______________________________
            mainGraph.OnStateEnter += MakeRequest_OnStateEnter;
            mainGraph.OnStateExit += MakeRequest_OnStateExit;
            
            // ThrowAwayFood_____________________________
            mainGraph.OnStateEnter += ThrowAwayFood_OnStateEnter;
            // EatFood_______________________________
            mainGraph.OnStateEnter += EatFood_OnStateEnter;
            
            // Lose______________________________________
            mainGraph.OnStateEnter += Lose_OnStateEnter;
            
            // Win_______________________________________
            mainGraph.OnStateEnter += Win_OnStateEnter;
        }

        #endregion

        #region OnState

        private void Lobby_OnStateEnter()
        {
            
        }
        
        private void CreateRequest_OnStateEnter()
        {
            TurnOffLightAll();
            tomatoCharacter.SetType(currentMissionType == MissionType.MAGIC);

            var maxFoodIndex = 0;
        
            if (currentLevel == 1)
            {
                maxFoodIndex = 3;
            }
            else if (currentLevel == 2)
            {
                maxFoodIndex = 5;
            }
            else if (currentLevel == 3)
            {
                maxFoodIndex = 6;
            }
            else if (currentLevel == 4)
            {
                maxFoodIndex = 8;
            }
            else if (currentLevel >= 5)
            {
                maxFoodIndex = 10;
            }
        
            foodPicker.CreateFood(currentMissionType, maxFoodIndex);
        
            dishManager.Init(currentLevel);

            mainGraph.ChangeState("make_request");
        }

        private void MakeRequest_OnStateEnter()
        {
            AnalyticHelper.LogEvent(Analytic.LogStartMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}"));
            
            StartTimer();
            
            SetPoint(currentPoint);
            SetAngry(currentAngry);
            
            if (currentMissionType == MissionType.REGULAR)
            {
                if (currentAngry == 1)
                {
                    handTutorial.SetActive(true);
                    textAngry.transform.GetChild(0).gameObject.SetActive(true);
                }
                
                dark.SetActive(false);
                foodBlender.TurnOff();
            }
            
            foodBlender.HideLights();
            
            OnMousePressed<GameObject> onMousePressed = null;
            onMousePressed = gameObject =>
            {
                var wPos = MousePosToWorldPos(Input.mousePosition);
                
                if (HasTomatoCharacterAtPosition(wPos))
                {
                    FoodSound();
                    
                    var qtm = QueueTokenManager<MyQueueToken>.Create(tomatoCharacter.PlayIdleAnim, tomatoCharacter.PlayHoverAnim);
                    qtm.Invoke();
                }
                else
                {
                    foreach (var food in foodPicker.foodDatas)
                    {
                        if (food.food.IsHovering)
                        {
                            food.food.Hover(false);
                        }
                    }
                    
                    if (HasFoodBlenderAtPosition(wPos))
                    {
                        FoodSound();
                        
                        VelvaLin.WindowSystem.WindowManager.OpenWindow<FoodBlenderPopup>().Init(OnUseMissionItem, currentLevel, currentMissionType == MissionType.MAGIC);
                    }
                    else
                    {
                        var tmp = MousePosToWorldPos(Input.mousePosition);
                        var foodPicked = GetFoodAtMousePosition(tmp);
                        
                        if (foodPicked != null)
                        {
                            mainGraph.ChangeState(STATE_NAME_make_request);
                            GameInput.AddOneTapDownTicket(onMousePressed);
                            GameInput.AddOneTapUpTicket(OnTouchUpWithFoodPicking);
                            foodPicked.ColliderFood2D.enabled = true;
                        }
                        else
                        {
                            VelvaLin.WindowSystem.WindowManager.OpenWindow<MissionItemPopup>().Init(OnUseMissionItem, currentLevel);
                        }
                    }
                }
            };
            
            GameInput.AddOneTapDownTicket(onMousePressed);
        }

        private void MakeRequest_OnStateExit()
        {
            StopTimer();
        }

        private void ThrowAwayFood_OnStateEnter()
        {
            AnalyticHelper.LogEvent(Analytic.LogCompleteMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}", false));
            AudioControl.Ins.Play("sfx_vomiting");

            TurnOnLightAll();
            
            // Vomit
            tomatoCharacter.Disgusting();

            StopTimer();
            
            StartCoroutine(ThrowAwayFoodRoutine());
        }
        
        private void EatFood_OnStateEnter()
        {
            if (foodPicked.mission == MissionType.NONE)
            {
                AnalyticHelper.LogEvent(Analytic.LogCompleteMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}", true));
                
                dishManager.PushOneDish(foodPicked.dish);
                
                AudioControl.Ins.Play("sfx_mode_food_good");
            
                // Trigger
                StartTimer();
                
                tomatoCharacter.Smile(ContinueAfterRightFood());
                
                SetPoint(++currentPoint);
                
                IEnumerator ContinueAfterRightFood()
                {
                    if (currentPoint >= requestPoint)
                    {
                        Win_OnStateEnter();
                    }
                    else
                    {
                        yield return new WaitForSeconds(2.5f);
                        
                        mainGraph.ChangeState("make_request");
                    }
                }
            }
            else
            {
                AnalyticHelper.LogEvent(Analytic.LogCompleteMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}", false));
                
                AudioControl.Ins.Play("sfx_mode_food_bad");

                SetAngry(++currentAngry);
                
                if (currentAngry >= maxAngry)
                {
                    Lose_OnStateEnter();
                }
                else
                {
                    // Trigger
                    StartTimer();

                    var qtm = QueueTokenManager<MyQueueToken>.Create(tomatoCharacter.Disgusting, tomatoCharacter.PlayIdleAnim);
                    qtm.Invoke();
                    
                    StartCoroutine(ContinueAfterWrongFood());
                }
            }

            foodPicked.ColliderFood2D.enabled = false;
            foodPicked.transform.DOScale(Vector3.zero, 0.35f).OnComplete(() => foodPicked.gameObject.SetActive(false));
            
            IEnumerator ContinueAfterWrongFood()
            {
                yield return new WaitForSeconds(3f);
                
                mainGraph.ChangeState("make_request");
            }
        }

        private void Lose_OnStateEnter()
        {
            AnalyticHelper.LogEvent(Analytic.LogLoseMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}"));
            
            TurnOnLightAll();
            tomatoCharacter.PlayJumpScareAnim();
            
            MelberiaEvent.FinishGame(SceneManager.Ins.CurrentSceneName, "", (float) currentPoint / requestPoint, false);
            
            StartCoroutine(ShowLose());

            IEnumerator ShowLose()
            {
                yield return new WaitForSeconds(3.5f);
                
                TurnOnLightAll();

                jumpScare.BlinkAsync(0.25f, 0.25f);

                var bgInit = jumpScare.fadeBg.transform.localScale;
                
                jumpScare.fadeBg.transform.DOScale(bgInit * 2.5f, 0.5f);
                
                yield return jumpScare.FadeInAsync();

                AudioControl.Ins.Play("sfx_ui_game_failed");
                
                VelvaLin.WindowSystem.WindowManager.OpenWindow<PopupLoseTomatoFeedingMode>()
                    .SetLevel(currentLevel)
                    .SetPoint(currentPoint)
                    .SetReplayCb(PopupLose_ClickReplay)
                    .SetHomeCb(PopupLose_ClickHome);
            }
        }
        
        private void Win_OnStateEnter()
        {
            AnalyticHelper.LogEvent(Analytic.LogWinMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}"));

            MelberiaEvent.FinishGame(SceneManager.Ins.CurrentSceneName, "", 1f, true);
            
            tomatoCharacter.Reset();
            tomatoCharacter.PlayHappyAnim();
            
            var location = emissionCoinPoint.position;
            var pos = CurrentCamera.ScreenToWorldPoint(new Vector3(location.x, location.y, 1f));
            
            MelberiaManager.Ins.Moneysys.Add(100, pos, 1f);

            StartCoroutine(ShowWin());

            IEnumerator ShowWin()
            {
                AudioControl.Ins.Play(winSfx);
                
                yield return new WaitForSeconds(2.5f);
                
                TurnOnLightAll();

                jumpScare.BlinkAsync(0.25f, 0.25f);
                
                var bgInit = jumpScare.BgTransform.localScale;
                
                jumpScare.BgTransform.DOScale(bgInit * 3f, 0.5f);
                
                yield return jumpScare.FadeInAsync(Color.white);
                

                VelvaLin.WindowSystem.WindowManager.OpenWindow<PopupWinTomatoFeedingMode>()
                    .SetCoin(COIN_PER_RIGHT_FOOD)
                    .SetNextCb(PopupWin_ClickNext)
                    .SetHomeCb(PopupWin_ClickHome);
            }
        }

        private void FoodBlender_OnClick()
        {
            
        }

        private void OnTouchUpWithFoodPicking(Food foodPicking)
        {
            var mousePosition = MousePosToWorldPos(Input.mousePosition);

            if (HasTomatoCharacterAtPosition(mousePosition))
            {
                foodPicking.transform.localPosition = Vector3.zero;
                mainGraph.ChangeState("make_request");
                return;
            }
            
            AudioControl.Ins.Play("sfx_mode_toss_food");
        
            tomatoCharacter.PlayEatAnim(CheckAndResetFoodState, foodPicking.dish, currentMissionType == MissionType.MAGIC, currentLevel);

            foodPicking.transform.DOLocalMove(new Vector2(1.89f, 0f), 0.5f);
            
            foodPicked = foodPicking;
            
            missionItemManager.SetFoodPicked(foodPicked);

            if (currentMissionType == MissionType.MAGIC)
            {
                mainGraph.ChangeState("eat_food");
            }
            else
            {
                var blendFood = foodBlender.mainGraph.ChangeStateAsync("blend_food");

                var isBlendCompleted = false;
                Food foodResult = null;
            
                blendFood.Cb(f =>
                {
                    foodResult = f;
                    isBlendCompleted = true;
                });

                StartCoroutine(WaitBlendThenEat());

                IEnumerator WaitBlendThenEat()
                {
                    yield return new WaitUntil(() => isBlendCompleted);
                    
                    mainGraph.ChangeState("eat_food");
                }
            }

        }
        
        private void OnUseMissionItem(string itemId)
        {
            if (currentMissionType == MissionType.MAGIC)
            {
                switch (itemId)
                {
                    case "item_scissor":
                        UseScissor(itemId);
                        break;
                    case "item_special_food":
                        UseSpecialFood(itemId);
                        break;
                }
            
                return;
            }
        
            switch (itemId)
            {
                case "item_flashlight":
                    UseFlashLight(itemId);
                    break;
                case "item_special_food":
                    UseSpecialFood(itemId);
                    break;
            }
        }

        #endregion
        
        #region Event

        private void ButtonBack_OnClick()
        {
            WaitToken wt = null;

            var montageRequest = new MontageRequest();

            var montageHandler = MontageManager.Ins.InterstitialAds.Init(montageRequest);
            wt = montageHandler.OnShowCompleted(ShowMissionStart).Execute();

            void ShowMissionStart()
            {
                wt.Clear();

                StartGameOnButton(() => SceneManager.Ins.BackToMainScene(ConstantKey.SCENE.Home));
            }
        }
        
        private void ButtonShop_OnClick()
        {
            VelvaLin.WindowSystem.WindowManager.OpenWindow<ShopPopup>().Init();
        }

        private void PopupLose_ClickReplay()
        {
            WaitToken wt = null;
            
            var montageRequest = new MontageRequest
            {
                interId = 12
            };

            var montageHandler = MontageManager.Ins.InterstitialAds.Init(montageRequest);
            
            montageHandler.OnCloseCb(() => wt.Clear());
            
            wt = montageHandler.OnShowCompleted(StartReplay).Execute();

            void StartReplay()
            {
                wt.Clear();

                StartGameOnButton(() => jumpScare.FadeOutAsync(.5f), ReplayGame);
                
                MelberiaEvent.FinishGame(SceneManager.Ins.CurrentSceneName, "", (float) currentPoint / requestPoint, false);
            }
        }
        
        private void PopupLose_ClickHome()
        {
            WaitToken wt = null;
            
            var montageRequest = new MontageRequest
            {
                interId = 12
            };

            var montageHandler = MontageManager.Ins.InterstitialAds.Init(montageRequest);
            
            montageHandler.OnCloseCb(() => wt.Clear());
            
            wt = montageHandler.OnShowCompleted(StartGoHome).Execute();
            
            void StartGoHome()
            {
                wt.Clear();
                
                StartGameOnButton(() => SceneManager.Ins.BackToMainScene(ConstantKey.SCENE.Home));
                
                MelberiaEvent.FinishGame(SceneManager.Ins.CurrentSceneName, "", (float) currentPoint / requestPoint, false);
            }
        }
        
        private void PopupWin_ClickNext()
        {
            StartGameOnButton(PlayNextLevel);
        }
        
        private void PopupWin_ClickHome()
        {
            WaitToken wt = null;
            
            var montageRequest = new MontageRequest
            {
                interId = 12
            };

            var montageHandler = MontageManager.Ins.InterstitialAds.Init(montageRequest);
            
            montageHandler.OnCloseCb(() => wt.Clear());
            
            wt = montageHandler.OnShowCompleted(StartGoHome).Execute();
            
            void StartGoHome()
            {
                wt.Clear();
                
                StartGameOnButton(() => SceneManager.Ins.BackToMainScene(ConstantKey.SCENE.Home));
            }
        }
        
        #endregion
        
        #region Mission Item

        private void UseFlashLight(string itemId)
        {
            MelberiaManager.Ins.MissionItemSys.UseHint(ItemUsage.Fesst,DesignModeType.Tomato,1,0);
            missionItemManager.UseItem(itemId);
            tomatoCharacter.MonsterTell().AppendDelayCb(0.5f, 4f, tomatoCharacter.PlayFoodCorrectedAnim);
            
            for (var index = 0; index < foodPicker.foodDatas.Length; index++)
            {
                var foodData = foodPicker.foodDatas[index];
                if (foodData.identity == foodPicked.identity)
                {
                    foodData.food.Hover(true);
                    break;
                }
                
                if (index == foodPicker.foodDatas.Length - 1)
                {
                    foodData.food.Hover(true);
                }
            }
        }
        
        private void UseScissor(string itemId)
        {
            MelberiaManager.Ins.MissionItemSys.UseHint(ItemUsage.Fesst,DesignModeType.Tomato,1,0);
            
            missionItemManager.UseItem(itemId);
            tomatoCharacter.MonsterTell().Cb(tomatoCharacter.PlayFoodCorrectedAnim);
            
            for (var index = 0; index < foodPicker.foodDatas.Length; index++)
            {
                var foodData = foodPicker.foodDatas[index];
                
                if (foodData.food.ident == foodPicked.ident)
                {
                    foodData.food.gameObject.SetActive(false);
                    break;
                }
            }
        }
        
        private void UseSpecialFood(string itemId)
        {
            MelberiaManager.Ins.MissionItemSys.UseHint(ItemUsage.Special,DesignModeType.Tomato,1,0);
            missionItemManager.UseItem(itemId);

            missionItemManager.TurnOn();
            
            for (var index = 0; index < foodPicker.foodDatas.Length; index++)
            {
                var foodData = foodPicker.foodDatas[index];
                
                if (foodData.food.ident == foodPicked.ident)
                {
                    foodData.food.gameObject.SetActive(false);
                    break;
                }
            }
        }
        
        #endregion

        #region Utils

        private Vector3 MousePosToWorldPos(Vector2 mousePos)
        {
            var output = CurrentCamera.ScreenToWorldPoint(mousePos);
            output.z = 0f;
            return output;
        }

        private bool HasTomatoCharacterAtPosition(Vector2 worldPos)
        {
            var hit = Physics2D.Raycast(worldPos, Vector2.up,10f ,LayerMask.GetMask(Layer.TOMATO_CHARACTER));

            if (hit)
            {
                // Hit the tomato character
                if (hit.transform.gameObject.TryGetComponent(out TomatoFeedingCharacter tomatoCharacter))
                {
                    return true;
                }
            }

            return false;
        }

        private bool HasTomatoCharacterAtMousePos(Vector2 mousePos)
        {
            return HasTomatoCharacterAtPosition(CurrentCamera.ScreenToWorldPoint(mousePos));
        }
        
        private bool HasFoodBlenderAtPosition(Vector2 worldPos)
        {
            var hit = Physics2D.Raycast(worldPos, Vector2.up,10f ,LayerMask.GetMask("WaterBlender"));

            if (hit)
            {
                // Hit the food blender
                if (hit.transform.gameObject.TryGetComponent(out FoodBlender foodBlender))
                {
                    return true;
                }
            }

            return false;
        }

        private Food GetFoodAtMousePosition(Vector2 mousePosition)
        {
            var hit = Physics2D.Raycast(mousePosition, Vector2.up,10f ,LayerMask.GetMask(Layer.FOOD));

            if (hit)
            {
                // Hit one of the food item
                if (hit.transform.gameObject.TryGetComponent(out Food foodPicked))
                {
                    foreach (var foodData in foodPicker.foodDatas)
                    {
                        if (foodData.food.IsHovering)
                        {
                            foodData.food.Hover(false);
                        }
                        
                        foodData.food.ColliderFood2D.enabled = false;
                    }
                    
                    return foodPicked;
                }
            }

            return null;
        }

        private MissionType RandomMissionType()
        {
            return UnityEngine.Random.value < 0.4f ? MissionType.MAGIC : MissionType.REGULAR;
        }

        private void TurnOffLightAll()
        {
            if (currentMissionType == MissionType.REGULAR)
            {
                dark.SetActive(true);
            }
        }
        
        private void TurnOnLightForFoods()
        {
            dark.SetActive(false);
            dishManager.dishQueue.Peek().TurOffBoundsLight();
        }
        
        private void TurnOnLightAll()
        {
            dark.SetActive(false);
        }
        
        private void SetPoint(int point)
        {
            textPoint.SetText(point.ToString());
        }
        
        private void SetAngry(int angry)
        {
            textAngry.SetText("Angry: " + angry);
        }

        private void ReplayGame()
        {
            this.Call(() => SceneManager.Ins.ReplayScene(ConstantKey.SCENE.MiniGame, SceneAction.Clear), 0.25f);
        }

        private void PlayNextLevel()
        {
            WaitToken wt = null;
            
            var montageRequest = new MontageRequest();

            var montageHandler = MontageManager.Ins.InterstitialAds.Init(montageRequest);
            montageHandler.OnCloseCb(() => wt.Clear());
            wt = montageHandler.OnShowCompleted(StartNextPoint).Execute();
            
            void StartNextPoint()
            {
                wt.Clear();
                
                
                var config = AssetsManager.Ins.Get<TomatoConfig>("Assets/Configs/Variants/TomatoConfig.asset");
                
                void ShowMayday()
                {
                    var mayday = VelvaLin.WindowSystem.WindowManager.OpenWindow<MaydayPopup>()
                        .SetTitle(LevelManager.Ins.HaveModeGroup(ItemUsage.TomatoMaydayLevel) ? "popup.mayday.level.special.mission" : "popup.mayday.level.special")
                        .Dim(false);

                    mayday.OnCompleted(() =>
                    {
                        SceneManager.Ins.BackToMainScene(ConstantKey.SCENE.Home);
                    });
                }
                
                if (currentLevel == config.maxPoint)
                {
                    ShowMayday();
                    return;
                }
                
                BalanceCheck(ItemUsage.TomatoWinEvent);
                
                if (jumpScare.IsBlack)
                {
                    jumpScare.BlinkAsync(0.25f, 0.25f);

                    jumpScare.fadeBg.transform.DOScale(Vector3.one, 0.5f).OnComplete(() => jumpScare.fadeBg.transform.localScale = Vector3.one);
                }
                
                currentLevel += 1;
                currentPoint = 0;
                currentAngry = 0;

                StartGameOnButton(ClearBalls, () =>
                {
                    AudioControl.Ins.Stop();
                
                    textLevel.SetText($"Lv.{currentLevel}");
                    
                    tomatoCharacter.Restore();
                    
                    mainGraph.ChangeState("make_request");
                });
            }
        }
        
        #endregion
        
        private void BackToHome()
        {
            
        }
    }
}
