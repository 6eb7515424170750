using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using VelvaLin.AudioSystem;

namespace TomatoFeeding
{
    /// <summary>The tomato's part in a level: it asks for the food marked NONE on the picker, and plays its animations
    /// (one-shot ones hold the idle back until they end; happy and jump-scare last until Reset or Restore).</summary>
    public partial class TomatoFeedingCharacter
    {
        private const string ANIM_NAME_hover = "Hover",
                             ANIM_NAME_disgust = "Disgust",
                             ANIM_NAME_smile = "Smile",
                             ANIM_NAME_happy = "Happy",
                             ANIM_NAME_eat_magic = "Eat_Magic",
                             ANIM_NAME_food_corrected = "Food_Corrected",
                             ANIM_NAME_jump_scare = "JumpScare";

        private const string SKIN_normal = "Normal", SKIN_magic = "Magic";

        [SerializeField] private FoodPicker foodPicker;
        [SerializeField] private float eatDuration = 2f;

        private float busyUntil;

        /// <summary>The tomato asks for the food the picker marks as asked (NONE) among those left.</summary>
        public void SetInfoFoods()
        {
            var asked = foodPicker.foodDatas.FirstOrDefault(data => data.food.gameObject.activeSelf && data.food.mission == MissionType.NONE);
            if (asked == null)
                return;

            currentFoodRequired = asked.food.FoodId;
            SpeakRequest();
        }

        public void SetType(bool isMagic)
        {
            skeletonAnimation.Skeleton.SetSkin(isMagic ? SKIN_magic : SKIN_normal);
        }

        public void PlayIdleAnim()
        {
            StartCoroutine(IdleWhenFree());

            IEnumerator IdleWhenFree()
            {
                yield return new WaitUntil(() => Time.time >= busyUntil);
                ChangeAnim(ANIM_NAME_idle, true);
            }
        }

        public void PlayHoverAnim()
        {
            PlayOnce(ANIM_NAME_hover, 1f);
        }

        public void Disgusting()
        {
            PlayOnce(ANIM_NAME_disgust, 1.5f);
            Speak("Yuck! I need {_Requirement::FoodName}!", 2, true);
        }

        /// <summary>Smiles, then goes on with the routine.</summary>
        public void Smile(IEnumerator then)
        {
            PlayOnce(ANIM_NAME_smile, 1.5f);
            PlayIdleAnim();
            StartCoroutine(SmileThen());

            IEnumerator SmileThen()
            {
                yield return new WaitForSeconds(1.5f);
                yield return then;
            }
        }

        public void PlayEatAnim(Action onEaten, Dish dish, bool isMagic, int level)
        {
            PlayOnce(isMagic ? ANIM_NAME_eat_magic : ANIM_NAME_eat, eatDuration);
            AudioManager.Instance.PlaySfx(eatFoodSfx);
            PlayIdleAnim();
            StartCoroutine(AfterEat());

            IEnumerator AfterEat()
            {
                yield return new WaitForSeconds(eatDuration);
                onEaten();
            }
        }

        public void PlayFoodCorrectedAnim()
        {
            PlayOnce(ANIM_NAME_food_corrected, 1f);
            PlayIdleAnim();
        }

        public void PlayHappyAnim()
        {
            ChangeAnim(ANIM_NAME_happy, true);
            busyUntil = float.MaxValue;
        }

        public void PlayJumpScareAnim()
        {
            StopSpeak();
            ChangeAnim(ANIM_NAME_jump_scare, true);
            busyUntil = float.MaxValue;
        }

        /// <summary>Stops the speech and the animation playing.</summary>
        public void Reset()
        {
            StopSpeak();
            skeletonAnimation.AnimationState.ClearTracks();
            busyUntil = 0f;
        }

        /// <summary>Back to the tomato of a new level: silent and idle.</summary>
        public void Restore()
        {
            Reset();
            ChangeAnim(ANIM_NAME_idle, true);
        }

        /// <summary>The tomato tells which food it needs; the token completes when it has said it.</summary>
        public MonsterTellToken MonsterTell()
        {
            return new MonsterTellToken(Speak("It's {_Requirement::FoodName}!", 1.5f, false));
        }

        /// <summary>The text with {_Requirement::FoodName} replaced by the name of the food asked for.</summary>
        private string FillRequirement(string content)
        {
            const string token = "{_Requirement::FoodName}";
            return content.Contains(token) ? content.Replace(token, TomatoFoodTable.GetFoodName(currentFoodRequired)) : content;
        }

        private void PlayOnce(string animationName, float duration)
        {
            ChangeAnim(animationName);
            busyUntil = Time.time + duration;
        }

        /// <summary>A tell with steps after it: each step's action runs after its delay, and the next step after its duration.</summary>
        public class MonsterTellToken : WaitToken
        {
            private WaitToken last;

            public MonsterTellToken(Coroutine tell) : base(tell)
            {
                last = this;
            }

            public MonsterTellToken Cb(Action action)
            {
                return AppendDelayCb(0f, 0f, action);
            }

            public MonsterTellToken AppendDelayCb(float delay, float duration, Action action)
            {
                var step = new WaitToken();
                last.RunOnComplete(_ => MonoManager.Invoke(delay, () =>
                {
                    action();
                    MonoManager.Invoke(duration, step.Complete);
                }));
                last = step;
                return this;
            }
        }
    }
}
