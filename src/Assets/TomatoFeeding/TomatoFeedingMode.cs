/*
 * Runs one level of a feeding game in which the player drags food onto a tomato character. A state
 * graph drives it, and Awake hooks handlers onto its states: lobby, create_request, make_request,
 * throw_away_food, eat_food, lose and win. create_request darkens the scene for regular missions,
 * spawns food scaled to the level and moves on to make_request, which reacts to taps on the
 * character, the blender, a food or empty space. Releasing a food on the character feeds it,
 * through the blender unless the mission is MAGIC. eat_food then scores or angers until
 * requestPoint wins or maxAngry loses, and popups lead through an interstitial ad to replay, the
 * next level or Home.
 */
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
using DataSystem;
using YourGame.Core.Layer;

namespace TomatoFeeding
{
    public partial class TomatoFeedingMode : MonoBehaviour
    {
        // Panel
        [SerializeField] private FsmGraph mainGraph;
        /// <summary>
        /// Spawns the foods for a request and exposes foodDatas, which the tap handlers and mission
        /// items scan to hover, hide or disable foods.
        /// </summary>
        [SerializeField] private FoodPicker foodPicker;
        [SerializeField] private TomatoFeedingCharacter tomatoCharacter;
        /// <summary>
        /// Initialised with the level on each request; EatFood pushes the eaten food's dish onto it
        /// when the food was correct.
        /// </summary>
        [SerializeField] private DishManager dishManager;
        /// <summary>
        /// Its own state graph runs the blend_food step for non-MAGIC missions before eating, and
        /// its addIngredientSfx plays when food is dropped on the character.
        /// </summary>
        [SerializeField] private FoodBlender foodBlender;
        /// <summary>
        /// Told which food was just picked, and consumes items when a hint or special item is used.
        /// </summary>
        [SerializeField] private MissionItemManager missionItemManager;

        [SerializeField] private Food foodPrefab;

        /// <summary>
        /// Number of correct foods needed to win; EatFood compares currentPoint against it after
        /// each correct food.
        /// </summary>
        [SerializeField] private int requestPoint;
        /// <summary>
        /// Number of wrong foods that loses the level; reaching it in EatFood goes straight to the
        /// lose handler.
        /// </summary>
        [SerializeField] private int maxAngry;
        /// <summary>
        /// Drives how many foods are spawned, dish setup, the blender and item popups, analytics
        /// and the level text; PlayNextLevel raises it by one.
        /// </summary>
        [SerializeField] private int currentLevel;

        /// <summary>
        /// Full-screen darkness shown only during regular missions, hidden whenever the lights are
        /// turned on.
        /// </summary>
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

        /// <summary>
        /// Prefix of every analytics mission name, e.g. "tomato_feeding_mode.point.2.regular" for
        /// point 2 on a regular mission.
        /// </summary>
        private const string modeName = "tomato_feeding_mode";
        
        // State
        private const string STATE_NAME_make_request = "make_request";
        
        // Trigger
        private const string TRIGGER_wrong_food = "wrong_food";
        private const string TRIGGER_right_food = "right_food";
        
        private const int COIN_PER_RIGHT_FOOD = 10;
        
        /// <summary>
        /// Correct foods fed in this level; reset to 0 when moving to the next level.
        /// </summary>
        private int currentPoint;
        /// <summary>
        /// Wrong foods fed in this level; the value 1 in a regular mission also shows the hand
        /// tutorial.
        /// </summary>
        private int currentAngry;

        /// <summary>
        /// Set when food is released on the character and read by EatFood_OnStateEnter, so it must
        /// be assigned before eat_food is entered.
        /// </summary>
        private Food foodPicked;

        /// <summary>
        /// Starts as NONE; REGULAR enables darkness and the blender step, MAGIC skips blending and
        /// changes the character type and item set.
        /// </summary>
        private MissionType currentMissionType = MissionType.NONE;

        private AudioSourceController ascBgMusic;

        [HideInInspector] public bool tutorialActive;
        bool tomatoSpeak = false;

        /// <summary>
        /// Looked up through Camera.main on every access, so it follows whichever camera is tagged
        /// main at that moment.
        /// </summary>
        Camera CurrentCamera => Camera.main;
        
        #region Lifecycle

        /// <summary>
        /// Handlers are subscribed here so they are in place before Start begins the game and the
        /// graph changes state.
        /// </summary>
        private void Awake()
        {
            InitMainGraph();
        }

        void Start()
        {
            StartGame();
        }

        private void OnDisable()
        {
            // Null-conditional because the music controller may never have been created if the
            // object is disabled before music starts.
            ascBgMusic?.Stop();
        }
        #endregion

        #region Init

        /// <summary>
        /// The state names here must match the names in the graph asset; make_request is the only
        /// state with an exit handler, which stops the timer whenever the player leaves it.
        /// </summary>
        private void InitMainGraph()
        {
            // Lobby_____________________________________
            mainGraph.GetState("lobby").OnStateEnter += Lobby_OnStateEnter;
            
            // CreateRequest_____________________________
            mainGraph.GetState("create_request").OnStateEnter += CreateRequest_OnStateEnter;
            
            // MakeRequest_______________________________
            mainGraph.GetState(STATE_NAME_make_request).OnStateEnter += MakeRequest_OnStateEnter;
            mainGraph.GetState(STATE_NAME_make_request).OnStateExit += MakeRequest_OnStateExit;
            
            // ThrowAwayFood_____________________________
            mainGraph.GetState("throw_away_food").OnStateEnter += ThrowAwayFood_OnStateEnter;
            // EatFood_______________________________
            mainGraph.GetState("eat_food").OnStateEnter += EatFood_OnStateEnter;
            
            // Lose______________________________________
            mainGraph.GetState("lose").OnStateEnter += Lose_OnStateEnter;
            
            // Win_______________________________________
            mainGraph.GetState("win").OnStateEnter += Win_OnStateEnter;
        }

        #endregion

        #region OnState

        private void Lobby_OnStateEnter()
        {
            ShowLevelSelect();
        }
        
        private void CreateRequest_OnStateEnter()
        {
            TurnOffLightAll();
            // The boolean argument is true only for MAGIC missions.
            tomatoCharacter.SetType(currentMissionType == MissionType.MAGIC);

            // Maps level to the food count passed to the picker: level 1 gives 3, 2 gives 5, 3
            // gives 6, 4 gives 8, 5 and above give 10, and a level below 1 leaves 0.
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

            // Setup runs synchronously, so the request phase starts immediately after the food and
            // dishes exist.
            mainGraph.ChangeState(STATE_NAME_make_request);
        }

        private void MakeRequest_OnStateEnter()
        {
            AnalyticHelper.LogEvent(Analytic.LogStartMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}"));
            
            StartTimer();
            
            SetPoint(currentPoint);
            SetAngry(currentAngry);
            
            // The tutorial hand and the first child of the angry text appear only on a regular
            // mission after exactly one wrong food.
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
            
            // Declared as null first so the lambda can refer to itself and register itself again
            // after taps that do not start a drag.
            OnMousePressed<GameObject> onMousePressed = null;
            onMousePressed = gameObject =>
            {
                var wPos = MousePosToWorldPos(Input.mousePosition);
                
                // Taps are tested in priority order: character first, then blender, then a food,
                // and empty space last, which opens the mission item popup.
                if (HasTomatoCharacterAtPosition(wPos))
                {
                    FoodSound();
                    
                    tomatoCharacter.PlayIdleAnim();
                    tomatoCharacter.PlayHoverAnim();
                    GameInput.AddOneTapDownTicket(onMousePressed);
                }
                else
                {
                    // Clears any hint hover left on a food, e.g. from the flashlight, once the
                    // player taps away from the character.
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
                        GameInput.AddOneTapDownTicket(onMousePressed);
                    }
                    else
                    {
                        var foodPicked = GetFoodAtMousePosition(MousePosToWorldPos(Input.mousePosition));
                        
                        // A food was hit: the drag continues until release, which goes to
                        // OnTouchUpWithFoodPicking. Only the picked food's collider is re-enabled,
                        // because GetFoodAtMousePosition disabled all of them. No tap-down ticket
                        // is added, so the next tap is handled only after the state is re-entered.
                        if (foodPicked != null)
                        {
                            StartTimer();
                            GameInput.AddOneTapUpTicket<Food>(OnTouchUpWithFoodPicking);
                            foodPicked.ColliderFood2D.enabled = true;
                        }
                        else
                        {
                            VelvaLin.WindowSystem.WindowManager.OpenWindow<MissionItemPopup>().Init(OnUseMissionItem, currentLevel);
                            GameInput.AddOneTapDownTicket(onMousePressed);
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
            // Logged as a failed mission completion with the point count and mission type in the
            // name.
            AnalyticHelper.LogEvent(Analytic.LogCompleteMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}", false));
            // AudioControl.Ins.Play("sfx_vomiting"); (no sound of that name)

            TurnOnLightAll();
            
            // Vomit
            tomatoCharacter.Disgusting();

            StopTimer();
            
            // The remaining throw-away sequence runs in ThrowAwayFoodRoutine.
            StartCoroutine(ThrowAwayFoodRoutine());
        }
        
        private void EatFood_OnStateEnter()
        {
            // A food whose mission is NONE counts as the right food; any other mission value
            // counts as wrong.
            if (foodPicked.mission == MissionType.NONE)
            {
                AnalyticHelper.LogEvent(Analytic.LogCompleteMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}", true));
                
                dishManager.PushOneDish(foodPicked.dish);
                
                // AudioControl.Ins.Play("sfx_mode_food_good"); (no sound of that name)
            
                // Trigger
                StartTimer();
                
                tomatoCharacter.Smile(ContinueAfterRightFood());
                
                // For example, with requestPoint 5 and currentPoint 4 this shows 5, and the
                // routine passed to Smile then calls the win handler instead of returning to
                // make_request after 2.5 seconds.
                SetPoint(++currentPoint);
                
                IEnumerator ContinueAfterRightFood()
                {
                    if (currentPoint >= requestPoint)
                    {
                        // The win handler is called directly rather than through the graph's win
                        // state.
                        Win_OnStateEnter();
                    }
                    else
                    {
                        yield return new WaitForSeconds(2.5f);
                        
                        mainGraph.ChangeState(STATE_NAME_make_request);
                    }
                }
            }
            else
            {
                AnalyticHelper.LogEvent(Analytic.LogCompleteMission($"{modeName}.point.{currentPoint}.{currentMissionType.ToString().ToLower()}", false));
                
                // AudioControl.Ins.Play("sfx_mode_food_bad"); (no sound of that name)

                SetAngry(++currentAngry);
                
                // For example, with maxAngry 3 and two earlier mistakes, currentAngry becomes 3
                // and the level is lost at once; otherwise the player returns to make_request
                // after 3 seconds.
                if (currentAngry >= maxAngry)
                {
                    Lose_OnStateEnter();
                }
                else
                {
                    // Trigger
                    StartTimer();

                    tomatoCharacter.Disgusting();
                    tomatoCharacter.PlayIdleAnim();
                    
                    StartCoroutine(ContinueAfterWrongFood());
                }
            }

            // Runs for both outcomes. The eaten food can no longer be hit, and it shrinks to zero
            // over 0.35 seconds before it is deactivated.
            foodPicked.ColliderFood2D.enabled = false;
            foodPicked.transform.DOScale(Vector3.zero, 0.35f).OnComplete(() => foodPicked.gameObject.SetActive(false));
            
            IEnumerator ContinueAfterWrongFood()
            {
                yield return new WaitForSeconds(3f);
                
                mainGraph.ChangeState(STATE_NAME_make_request);
            }
        }

        private void Lose_OnStateEnter()
        {
            // FinishGame(false) runs before the delayed popup, so the game is already marked
            // finished while the jump-scare plays.
            AnalyticsLogEventLibrary.LoseTomato_Feeding(currentLevel);
            
            TurnOnLightAll();
            tomatoCharacter.PlayJumpScareAnim();
            
            FinishGame(false);
            
            StartCoroutine(ShowLose());

            // Waits 3.5 seconds for the jump-scare animation, then blinks, grows the fade
            // background to 2.5 times its current scale and waits for the fade-in before opening
            // the lose popup.
            IEnumerator ShowLose()
            {
                yield return new WaitForSeconds(3.5f);
                
                TurnOnLightAll();

                jumpScare.BlinkAsync(0.25f, 0.25f);

                var bgInit = jumpScare.fadeBg.transform.localScale;
                
                jumpScare.fadeBg.transform.DOScale(bgInit * 2.5f, 0.5f);
                
                yield return jumpScare.FadeInAsync();

                // AudioControl.Ins.Play("sfx_ui_game_failed"); (no sound of that name)
                
                VelvaLin.WindowSystem.WindowManager.OpenWindow<PopupLoseTomatoFeedingMode>()
                    .SetLevel(currentLevel)
                    .SetPoint(currentPoint)
                    .SetReplayCb(PopupLose_ClickReplay)
                    .SetHomeCb(PopupLose_ClickHome);
            }
        }
        
        private void Win_OnStateEnter()
        {
            AnalyticsLogEventLibrary.WinTomato_Feeding(currentLevel);

            FinishGame(true);
            
            tomatoCharacter.Reset();
            tomatoCharacter.PlayHappyAnim();
            
            // The screen-to-world conversion uses a depth of 1 from the camera.
            var location = emissionCoinPoint.position;
            var pos = CurrentCamera.ScreenToWorldPoint(new Vector3(location.x, location.y, 1f));
            
            // The coins added here match the 100 shown in the win popup by SetCoin.
            coinDisplayer.Add(100);

            StartCoroutine(ShowWin());

            // Plays the win sound, waits 2.5 seconds, then grows the background to three times its
            // scale and fades to white before opening the win popup.
            IEnumerator ShowWin()
            {
                AudioManager.Instance.PlaySfx(winSfx);
                
                yield return new WaitForSeconds(2.5f);
                
                TurnOnLightAll();

                jumpScare.BlinkAsync(0.25f, 0.25f);
                
                var bgInit = jumpScare.BgTransform.localScale;
                
                jumpScare.BgTransform.DOScale(bgInit * 3f, 0.5f);
                
                yield return jumpScare.FadeInAsync(Color.white);
                

                VelvaLin.WindowSystem.WindowManager.OpenWindow<PopupWinTomatoFeedingMode>()
                    .SetCoin(100)
                    .SetNextCb(PopupWin_ClickNext)
                    .SetHomeCb(PopupWin_ClickHome);
            }
        }

        private void FoodBlender_OnClick()
        {
            
        }

        /// <summary>
        /// Called once when a dragged food is released. A release away from the character puts the
        /// food back at its local origin and re-enters make_request, which registers the tap
        /// handler again.
        /// </summary>
        private void OnTouchUpWithFoodPicking(Food foodPicking)
        {
            var mousePosition = MousePosToWorldPos(Input.mousePosition);

            if (!HasTomatoCharacterAtPosition(mousePosition))
            {
                foodPicking.transform.localPosition = Vector3.zero;
                mainGraph.ChangeState(STATE_NAME_make_request);
                return;
            }
            
            AudioManager.Instance.PlaySfx(foodBlender.addIngredientSfx);
        
            // CheckAndResetFoodState is passed to the eat animation, along with the food's dish,
            // whether the mission is MAGIC and the level.
            tomatoCharacter.PlayEatAnim(CheckAndResetFoodState, foodPicking.dish, currentMissionType == MissionType.MAGIC, currentLevel);

            // Slides the food to a fixed local offset over half a second while the eat animation
            // plays.
            foodPicking.transform.DOLocalMove(new Vector2(1.89f, 0f), 0.5f);
            
            foodPicked = foodPicking;
            
            missionItemManager.SetFoodPicked(foodPicked);

            // MAGIC foods are eaten immediately; every other mission type first waits for the
            // blender's blend_food state to finish.
            if (currentMissionType == MissionType.MAGIC)
            {
                mainGraph.ChangeState("eat_food");
            }
            else
            {
                // The blend result arrives through Done, which only sets a flag. The coroutine
                // polls that flag each frame and enters eat_food once it is set.
                var blendFood = foodBlender.mainGraph.ChangeStateAsync<Food>("blend_food");

                var isBlendCompleted = false;
                Food foodResult = null;
            
                blendFood.Done(f =>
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
            // MAGIC missions accept only the scissor and special food; other missions accept the
            // flashlight and special food. Any other id is ignored, and the return keeps MAGIC ids
            // out of the second switch.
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
            // Going home from the game screen first shows the inter_0 interstitial and loads Home
            // once it completes.
            var montageHandler = AdsManager.Interstitial.Show(null, nameof(TomatoFeedingMode), "inter_0");
            montageHandler.RunOnComplete(_ => StartGoHome());

            void StartGoHome()
            {
                montageHandler.Clear();

                StartGameOnButton(() => SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home));
            }
        }
        
        private void ButtonShop_OnClick()
        {
            VelvaLin.WindowSystem.WindowManager.OpenWindow<ShopPopup>().Init();
        }

        private void PopupLose_ClickReplay()
        {
            // Shows the inter_12 interstitial. When it is done, the jump-scare fades out over 0.5
            // seconds, the scene is reloaded through ReplayGame, and the game is marked finished
            // as lost.
            var montageHandler = AdsManager.Interstitial.Show(null, nameof(TomatoFeedingMode), "inter_12");
            
            montageHandler.Done(_ => StartReplay());

            void StartReplay()
            {
                montageHandler.Clear();

                StartGameOnButton(() => jumpScare.FadeOutAsync(.5f), ReplayGame);
                
                FinishGame(false);
            }
        }
        
        private void PopupLose_ClickHome()
        {
            // Same interstitial as replay; after it, Home is loaded and the game is marked
            // finished as lost.
            var montageHandler = AdsManager.Interstitial.Show(null, nameof(TomatoFeedingMode), "inter_12");
            
            montageHandler.Done(_ => StartGoHome());
            
            void StartGoHome()
            {
                montageHandler.Clear();
                
                StartGameOnButton(() => SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home));
                
                FinishGame(false);
            }
        }
        
        private void PopupWin_ClickNext()
        {
            // No ad here; PlayNextLevel shows its own interstitial.
            StartGameOnButton(PlayNextLevel);
        }
        
        private void PopupWin_ClickHome()
        {
            // Shows the inter_12 interstitial before loading Home; unlike the lose popup,
            // FinishGame is not called again because the win handler already called it.
            var montageHandler = AdsManager.Interstitial.Show(null, nameof(TomatoFeedingMode), "inter_12");
            
            montageHandler.Done(_ => StartGoHome());
            
            void StartGoHome()
            {
                montageHandler.Clear();
                
                StartGameOnButton(() => SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home));
            }
        }
        
        #endregion
        
        #region Mission Item

        private void UseFlashLight(string itemId)
        {
            AnalyticHelper.LogEvent(Analytic.LogUseHint(itemId));
            missionItemManager.UseItem(itemId);
            // The character announces the hint, and PlayFoodCorrectedAnim is queued with the given
            // delay values.
            tomatoCharacter.MonsterTell().AppendDelayCb(0.5f, 4f, tomatoCharacter.PlayFoodCorrectedAnim);
            
            // Hovers the first active food whose mission is NONE. If none is found, the last
            // element is hovered whatever its type: with four foods and no match, index 3 gets the
            // hover.
            for (var index = 0; index < foodPicker.foodDatas.Length; index++)
            {
                var foodData = foodPicker.foodDatas[index];
                if (foodData.food.mission == MissionType.NONE && foodData.food.gameObject.activeSelf)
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
        
        /// <summary>
        /// Hides one active food whose mission is not NONE, the first in foodDatas order, so the
        /// scissor removes a single wrong choice per use.
        /// </summary>
        private void UseScissor(string itemId)
        {
            AnalyticHelper.LogEvent(Analytic.LogUseHint(itemId));
            
            missionItemManager.UseItem(itemId);
            tomatoCharacter.MonsterTell().Cb(tomatoCharacter.PlayFoodCorrectedAnim);
            
            for (var index = 0; index < foodPicker.foodDatas.Length; index++)
            {
                var foodData = foodPicker.foodDatas[index];
                
                if (foodData.food.mission != MissionType.NONE && foodData.food.gameObject.activeSelf)
                {
                    foodData.food.gameObject.SetActive(false);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Hides the first active food whose mission is not NONE, like the scissor, and also calls
        /// TurnOn on the mission item manager; it is available in both mission types.
        /// </summary>
        private void UseSpecialFood(string itemId)
        {
            AnalyticHelper.LogEvent(Analytic.LogUseHint(itemId));
            missionItemManager.UseItem(itemId);

            missionItemManager.TurnOn();
            
            for (var index = 0; index < foodPicker.foodDatas.Length; index++)
            {
                var foodData = foodPicker.foodDatas[index];
                
                if (foodData.food.mission != MissionType.NONE && foodData.food.gameObject.activeSelf)
                {
                    foodData.food.gameObject.SetActive(false);
                    break;
                }
            }
        }
        
        #endregion

        #region Utils

        /// <summary>
        /// The Vector2 argument reaches ScreenToWorldPoint with z at 0, and the result's z is
        /// forced to 0 so it lies on the 2D plane used by the overlap checks and food positions.
        /// </summary>
        private Vector3 MousePosToWorldPos(Vector2 mousePos)
        {
            var output = CurrentCamera.ScreenToWorldPoint(mousePos);
            output.z = 0f;
            return output;
        }

        /// <summary>
        /// True only when a collider on the TOMATO_CHARACTER layer lies under the point and its
        /// object carries a TomatoFeedingCharacter component.
        /// </summary>
        private bool HasTomatoCharacterAtPosition(Vector2 worldPos)
        {
            var hit = Physics2D.OverlapPoint(worldPos, LayerMask.GetMask(Layer.TOMATO_CHARACTER));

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
        
        /// <summary>
        /// Uses the "WaterBlender" layer and requires a FoodBlender component on the hit object.
        /// </summary>
        private bool HasFoodBlenderAtPosition(Vector2 worldPos)
        {
            var hit = Physics2D.OverlapPoint(worldPos, LayerMask.GetMask("WaterBlender"));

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

        /// <summary>
        /// On a hit, clears every hover and disables every food collider, so after the caller
        /// re-enables the picked food's collider it is the only food that can still be hit. Returns
        /// null when nothing on the FOOD layer with a Food component is under the point.
        /// </summary>
        private Food GetFoodAtMousePosition(Vector2 mousePosition)
        {
            var hit = Physics2D.OverlapPoint(mousePosition, LayerMask.GetMask(Layer.FOOD));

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

        /// <summary>
        /// Random.value falls in the range 0 to 1, so about 40 percent of calls give MAGIC and the
        /// rest give REGULAR; NONE is never returned.
        /// </summary>
        private MissionType RandomMissionType()
        {
            return UnityEngine.Random.value < 0.4f ? MissionType.MAGIC : MissionType.REGULAR;
        }

        /// <summary>
        /// Only regular missions are darkened; MAGIC missions keep the scene lit.
        /// </summary>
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
            // Also turns off the bounds light of the dish at the front of the dish queue.
            dishManager.dishQueue.Peek().TurnOffBoundsLight();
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
            // Displays e.g. "Angry: 2"; the text's first child is the tutorial marker toggled in
            // make_request.
            textAngry.SetText("Angry: " + angry);
        }

        private void ReplayGame()
        {
            // Waits 0.25 seconds before reloading the TomatoFeeding scene.
            MonoManager.Invoke(0.25f, () => ReplayScene(ConstantKey.SCENE.TomatoFeeding));
        }

        private void PlayNextLevel()
        {
            // After the inter_0 interstitial, either ends the run or advances the level in place
            // without reloading the scene.
            var montageHandler = AdsManager.Interstitial.Show(null, nameof(TomatoFeedingMode), "inter_0");
            montageHandler.Done(_ => StartNextPoint());
            
            void StartNextPoint()
            {
                montageHandler.Clear();
                
                
                var config = TomatoConfig.Load();
                
                void ShowMayday()
                {
                    var mayday = VelvaLin.WindowSystem.WindowManager.OpenWindow<MaydayPopup>()
                        .SetTitle(currentMissionType == MissionType.MAGIC ? "popup.mayday.level.special.mission" : "popup.mayday.level.special")
                        .Dim(false);

                    mayday.OnCompleted(() =>
                    {
                        SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home);
                    });
                }
                
                // When the current level equals config.maxPoint, a mayday popup is shown instead,
                // and closing it loads Home; its title depends on whether the last mission was
                // MAGIC.
                if (currentLevel == config.maxPoint)
                {
                    ShowMayday();
                    return;
                }
                
                BalanceCheck(ItemUsage.TomatoWinEvent);
                
                // Undoes a black jump-scare by blinking and shrinking the background back to scale
                // one, with the scale set exactly in OnComplete.
                if (jumpScare.IsBlack)
                {
                    jumpScare.BlinkAsync(0.25f, 0.25f);

                    jumpScare.fadeBg.transform.DOScale(Vector3.one, 0.5f).OnComplete(() => jumpScare.fadeBg.transform.localScale = Vector3.one);
                }
                
                // For example, after winning level 3 the level becomes 4 with point and angry
                // reset to 0, and the text reads "Lv.4" before StartLevel runs.
                currentLevel += 1;
                currentPoint = 0;
                currentAngry = 0;

                StartGameOnButton(ClearFoods, () =>
                {
                    AudioManager.Instance.StopAllSounds();
                
                    textLevel.SetText($"Lv.{currentLevel}");
                    
                    tomatoCharacter.Restore();
                    
                    StartLevel();
                });
            }
        }
        
        #endregion
        
        private void BackToHome()
        {
            
        }
    }
}
