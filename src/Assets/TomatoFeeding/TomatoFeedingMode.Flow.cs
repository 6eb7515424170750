using System;
using System.Collections;
using System.Linq;
using DataSystem;
using GameItemSystem;
using TomatoFeeding.UI;
using UnityEngine;
using VelvaLin.AudioSystem;
using VelvaLin.Framework;
using VelvaLin.WindowSystem;

namespace TomatoFeeding
{
    /// <summary>The mode's course: the lobby opens the level select (or replays the level chosen), a level sets its points, angry marks and mission type,
    /// each request waits config.requestTime seconds for the food before the tomato throws it away (an angry mark), and a finished level is counted once.</summary>
    public partial class TomatoFeedingMode
    {
        private const string WINDOW_NAME_loading_anim = "LoadingAnim";

        private TomatoConfig config;
        private Coroutine crTimer;
        private bool finished;

        private void StartGame()
        {
            // Loaded before the states run, because StartTimer reads config.requestTime.
            config = TomatoConfig.Load();
            buttonShop.onClick.AddListener(ButtonShop_OnClick);
            buttonBack.onClick.AddListener(ButtonBack_OnClick);
            mainGraph.GetState(STATE_NAME_make_request).OnStateEnter += EnableFoodsLeft;
            // The tickets are cleared on every exit from make_request, whichever state follows.
            mainGraph.GetState(STATE_NAME_make_request).OnStateExit += GameInput.ClearTickets;
            mainGraph.ChangeState("lobby");
        }

        private void ShowLevelSelect()
        {
            // A value of 0 or more comes from ReplayScene and skips the popup. -1 means no level
            // was chosen.
            if (TomatoFeedingModeDI.LEVEL_SELECTED >= 0)
                OpenScreen(TomatoFeedingModeInfo.Create(TomatoFeedingModeDI.LEVEL_SELECTED));
            else
                WindowManager.OpenWindow<PopupPreTomatoFeedingMode>();
        }

        /// <summary>Plays the level of the info.</summary>
        public void OpenScreen(TomatoFeedingModeInfo info)
        {
            // Cleared first so the choice is used only once. A later scene load shows the level
            // select again.
            TomatoFeedingModeDI.LEVEL_SELECTED = -1;
            if (WindowManager.IsHasWindowInstance(WINDOW_NAME_loading_anim))
                StartCoroutine(CloseLoadingAnim(WindowManager.GetWindow(WINDOW_NAME_loading_anim)));

            // info.level is 0-based and currentLevel is 1-based. Level 0 plays Lv.1, read from
            // LIST_LEVELS[0].
            currentLevel = info.level + 1;
            StartLevel();
        }

        /// <summary>The loading animation the level select opened closes once it has opened.</summary>
        private IEnumerator CloseLoadingAnim(Window loadingAnim)
        {
            // Waits out the opening. A window that did not end up open is left as it is.
            yield return new WaitWhile(() => loadingAnim.IsOpening);
            if (loadingAnim.IsOpened)
                loadingAnim.CloseWindow();
        }

        private void StartLevel()
        {
            // currentLevel must be between 1 and LIST_LEVELS.Count, or this indexes out of range.
            var level = TomatoFeedingModeDI.LIST_LEVELS[currentLevel - 1];
            requestPoint = level.requestPoint;
            maxAngry = level.maxAngry;
            currentMissionType = RandomMissionType();
            currentPoint = 0;
            currentAngry = 0;
            // Reset so that FinishGame counts this level's end.
            finished = false;

            textLevel.SetText($"Lv.{currentLevel}");
            SetPoint(currentPoint);
            SetAngry(currentAngry);
            textAngry.transform.GetChild(0).gameObject.SetActive(false);
            handTutorial.SetActive(false);

            AnalyticsLogEventLibrary.PlayTomato_Feeding(currentLevel);
            ascBgMusic = AudioManager.PlayMusic(bgMusic);
            mainGraph.ChangeState("create_request");
        }

        private void StartTimer()
        {
            // Stopping first keeps a single timer, so an older one can never fire during a newer
            // request.
            StopTimer();
            crTimer = StartCoroutine(Timer());

            IEnumerator Timer()
            {
                yield return new WaitForSeconds(config.requestTime);
                // Cleared before the state change, so a StopTimer run from the next state finds no
                // timer.
                crTimer = null;
                // This acts only while still in make_request. If the food came in time, the state
                // has already moved on.
                if (mainGraph.CurrentState.Name == STATE_NAME_make_request)
                    mainGraph.ChangeState("throw_away_food");
            }
        }

        private void StopTimer()
        {
            if (crTimer != null)
                StopCoroutine(crTimer);
            crTimer = null;
        }

        private IEnumerator ThrowAwayFoodRoutine()
        {
            // The mark is counted at once, before the 3 s wait, so the check after the wait sees
            // it.
            SetAngry(++currentAngry);

            yield return new WaitForSeconds(3f);

            // With maxAngry 3, the third thrown-away food loses the level.
            if (currentAngry >= maxAngry)
            {
                Lose_OnStateEnter();
                yield break;
            }

            CheckAndResetFoodState();
            mainGraph.ChangeState(STATE_NAME_make_request);
        }

        private void FoodSound()
        {
            AudioManager.Instance.PlaySfx(foodBlender.addIngredientSfx);
        }

        /// <summary>The foods left on the picker can be picked up.</summary>
        private void EnableFoodsLeft()
        {
            foreach (var data in foodPicker.foodDatas)
            {
                if (data.food.gameObject.activeSelf)
                    data.food.ColliderFood2D.enabled = true;
            }
        }

        /// <summary>After a food is eaten: the foods left go back to their slots, and the tomato asks again, for another food if the one asked for is gone.</summary>
        private void CheckAndResetFoodState()
        {
            // No new request is made once the points are reached or the angry marks are full.
            if (currentPoint >= requestPoint || currentAngry >= maxAngry)
                return;

            var left = foodPicker.foodDatas.Where(data => data.food.gameObject.activeSelf).ToList();
            if (left.Count == 0)
                return;

            // The food already asked for (mission NONE) is kept if it is still left, else one is
            // picked at random. Exactly one food left ends up NONE.
            var asked = left.Find(data => data.food.mission == MissionType.NONE) ?? left.Random();
            foreach (var data in left)
            {
                data.food.mission = data == asked ? MissionType.NONE : currentMissionType;
                data.food.Normal();
                // Local zero puts the food back at its slot.
                data.food.transform.localPosition = Vector3.zero;
            }

            tomatoCharacter.SetInfoFoods();
        }

        /// <summary>Closes the end popups and the screen cover, then runs the actions in turn.</summary>
        private void StartGameOnButton(params Action[] actions)
        {
            if (popupWin.Window.IsShowing)
                popupWin.Window.CloseWindow();
            if (popupLose.Window.IsShowing)
                popupLose.Window.CloseWindow();
            // The fade is started and not awaited, so the actions run while it fades.
            if (jumpScare.IsBlack)
                jumpScare.FadeOutAsync(0.5f);

            foreach (var action in actions)
            {
                action();
            }
        }

        /// <summary>Clears the level's foods.</summary>
        private void ClearFoods()
        {
            foreach (var data in foodPicker.foodDatas)
            {
                Destroy(data.food.gameObject);
            }

            // Emptied after destroying, so no entry points at a destroyed object.
            foodPicker.foodDatas = new FoodData[0];
        }

        /// <summary>On a won level, each mission item the player has none of is given back once.</summary>
        private void BalanceCheck(ItemUsage usage)
        {
            TomatoMissionItemTable.Ins.ForEach(row =>
            {
                // An item at 0 is raised to 1. Items above 0 are left alone.
                if (InventoryDI.GetAmount(row.Id) == 0)
                    InventoryDI.Add(row.Id, 1L);
            });
        }

        /// <summary>Counts the level's end once: a win unlocks the next level.</summary>
        private void FinishGame(bool isWin)
        {
            // A second call in the same level, win or lose, changes nothing.
            if (finished)
                return;
            finished = true;

            if (isWin)
            {
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoFeeding);
                // The unlock never goes down and is capped at the last index. With 10 levels,
                // winning Lv.10 gives min(10, 9) = 9.
                TomatoFeedingModeDI.LEVEL_UNLOCKED = Mathf.Max(TomatoFeedingModeDI.LEVEL_UNLOCKED, Mathf.Min(currentLevel, TomatoFeedingModeDI.LIST_LEVELS.Count - 1));
            }
            else
            {
                TrackingDI.IncreaseMiniGameNumberLose(MiniGameId.TomatoFeeding);
            }
        }

        /// <summary>Loads the scene again, to play the same level.</summary>
        private void ReplayScene(string sceneName)
        {
            // Stored 0-based, so after the reload ShowLevelSelect opens this same level straight
            // away.
            TomatoFeedingModeDI.LEVEL_SELECTED = currentLevel - 1;
            SceneManagement.LoadSceneAndLoadingScreen(sceneName);
        }
    }
}
