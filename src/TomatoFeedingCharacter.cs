/*
 * Drives a Spine-animated character that asks for food, judges what the player offers and reacts.
 * A requirement string holds one food id or two ids joined by ';', and each correct meal replaces
 * it through CreateFoodRequest. EatFood and ThrowAwayFood run coroutines that show a speech bubble
 * through Speak, tween the food toward the character's first child and then hide it. IsSpeaking is
 * set by the speech routine, and EatRoutine waits on it before choosing the next request.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using static TomatoFeeding.Food;
using UI;
using VelvaLin.AudioSystem;
using VelvaLin.CoroutineSystem;

namespace TomatoFeeding
{
    public partial class TomatoFeedingCharacter : MonoBehaviour
    {
        [SerializeField]
        public bool useMixFood;
        /// <summary>
        /// One id, or two ids joined by ';' such as the pudding/fish pair built in
        /// ChangeRequestToSpecialFood.
        /// </summary>
        [SerializeField]
        private string currentFoodRequired;

        [SerializeField]
        private PopupSpeak popupSpeak;

        [SerializeField]
        private SkeletonAnimation skeletonAnimation;

        /// <summary>
        /// crSpeak is the handle that StopSpeak stops before a new line is shown.
        /// </summary>
        private Coroutine crSpeak, crThrowAwayFood, crEatFood;

        private const string ANIM_NAME_idle = "Idle",
                             ANIM_NAME_eat = "Eat",
                             ANIM_NAME_talk = "Talk",
                             ANIM_NAME_angry_talk = "Angry_Eat";

        [SerializeField, Header("Sfx")] private AudioAsset eatFoodSfx;

        public string CurrentFoodRequired => currentFoodRequired;

        public bool IsSpeaking { get; protected set; }

        public PopupSpeak PopupSpeak => popupSpeak;

        private void Start()
        {
            ChangeAnim(ANIM_NAME_idle, true);
        }

        /// <summary>
        /// Exact match against each ';' part, so with "a;b" the id "b" returns true and "c" returns
        /// false.
        /// </summary>
        public bool IsFoodRight(string foodId)
        {
            foreach (var item in currentFoodRequired.Split(";"))
            {
                if (item == foodId)
                {
                    return true;
                }
            }

            return false;
        }

        public Coroutine ThrowAwayFood(Food food)
        {
            return crThrowAwayFood = CoroutineManager.RunCoroutine(ThrowAwayRoutine);

            IEnumerator ThrowAwayRoutine()
            {
                // The food is hidden only after the waited coroutine finishes, which keeps the
                // angry bubble on screen for its 2 seconds.
                var youAreWrongToken = SpeakNotWantFood(food);

                yield return new WaitToken(youAreWrongToken);

                // Stops any tweens still running on the food so the look-at tween starts from its
                // current pose.
                food.transform.DOKill();

                food.transform.DODynamicLookAt(transform.GetChild(0).position, 1);

                yield return YieldFactory.GetWaitForSecond(0.5f);

                food.Hide();
            }
        }

        public Coroutine EatFood(Food food)
        {
            return crEatFood = CoroutineManager.RunCoroutine(EatRoutine);

            IEnumerator EatRoutine()
            {
                ChangeAnim(ANIM_NAME_eat, false);

                // Not awaited, so the 2-second bubble plays alongside the eating steps.
                Speak("You are right {_Requirement::FoodName}", 2, false);

                yield return YieldFactory.GetWaitForSecond(0.5f);

                food.transform.DOKill();

                food.transform.DODynamicLookAt(transform.GetChild(0).position, 1);

                AudioManager.Instance.PlaySfx(this.eatFoodSfx);

                yield return YieldFactory.GetWaitForSecond(0.5f);

                food.Hide();

                // The next request is assigned only once the bubble has closed.
                while (IsSpeaking)
                {
                    yield return null;
                }

                currentFoodRequired = CreateFoodRequest();
            }
        }

        /// <summary>
        /// Mix mode alternates between fixed pairs; otherwise one of the four single ids is picked.
        /// </summary>
        public string CreateFoodRequest()
        {
            if (useMixFood)
            {
                return ChangeRequestToSpecialFood();
            }

            var allFoods = new List<string>
            {
                FOOD_ID_fish_woman, FOOD_ID_pudding, FOOD_ID_steak, FOOD_ID_burger
            };

            // Keeps the new request different from the current one: for steak, the choice is among
            // fish, pudding and burger. A mixed string matches no entry, so all four stay in the
            // list.
            allFoods.Remove(currentFoodRequired);

            return allFoods.Random();
        }

        public string ChangeRequestToSpecialFood()
        {
            var firstMix = $"{FOOD_ID_pudding};{FOOD_ID_fish_woman}";
            var secondMix = $"{FOOD_ID_burger};{FOOD_ID_steak}";

            // Any value other than the first pair, including a single id, gives the first pair.
            var result = currentFoodRequired == firstMix ? secondMix : firstMix;

            Debug.Log($"{currentFoodRequired} to {result}");

            return result;
        }

        private void StopSpeak()
        {
            if (crSpeak != null)
            {
                StopCoroutine(crSpeak);
            }
           
            popupSpeak.Hide();

            IsSpeaking = false;
        }

        private void ChangeAnim(string animationName, bool loop = false)
        {
            skeletonAnimation.AnimationState.SetAnimation(0, animationName, loop);
        }

        /// <summary>
        /// Returns whether the swap happened so the caller can fall back to another animation.
        /// </summary>
        private bool ChangeAnim_If_CurrentAnimMatch(string animationNameWantChange, string animationNameToMatch, bool loop = false)
        {
            if (skeletonAnimation.AnimationName == animationNameToMatch)
            {
                skeletonAnimation.AnimationState.SetAnimation(0, animationNameWantChange, loop);
                return true;
            }

            return false;
        }

        private Coroutine Speak(string content, float duration, bool isAngry)
        {
            return crSpeak = CoroutineManager.RunCoroutine(SpeakRoutine);

            IEnumerator SpeakRoutine()
            {
                // Clears any bubble still shown before the new content is set.
                StopSpeak();

                popupSpeak.SetContent(FillRequirement(content), isAngry);

                popupSpeak.Show();

                // Stays true for the whole duration, which EatRoutine polls.
                IsSpeaking = true;

                yield return YieldFactory.GetWaitForSecond(duration);

                popupSpeak.Hide();

                IsSpeaking = false;
            }
        }

        public Coroutine SpeakRequest(bool mixFood = false)
        {
            return Speak("I need {_Requirement::FoodName} for dinner!!", 5, false);
        }

        public Coroutine SpeakNotWantFood(Food food)
        {
            // The doubled braces keep {_Requirement::FoodName} as literal text for
            // FillRequirement, while food.foodName is inserted now.
            var youAreWrongToken = Speak($"I don't need {food.foodName}!! {{_Requirement::FoodName}} needed.", 2, true);

            // Already talking switches to the looping angry clip; from any other clip the
            // character starts the looping talk clip instead.
            if (!ChangeAnim_If_CurrentAnimMatch(ANIM_NAME_angry_talk, ANIM_NAME_talk, true))
            {
                ChangeAnim(ANIM_NAME_talk, true);
            }

            return youAreWrongToken;
        }

        public Coroutine SpeakNotWantBag()
        {
            return Speak($"You have to open the bag to see what's inside! {{_Requirement::FoodName}} needed.", 2, true);
        }
    }
}
