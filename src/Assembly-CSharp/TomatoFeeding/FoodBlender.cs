/*
 * Collects ingredient ids and turns them into a food when its FSM state "blend_food" is entered. A
 * blend turns the lights on, plays a sound, waits blendDuration seconds, and looks up a recipe row
 * for the ingredient list. When a row matches, it creates a food under the blender. It then clears
 * the ingredients and lights and hands the food, or null, to the graph's CompleteAsync. Clicks are
 * detected in Update: a press and a release must both hit this object's collider on the
 * "WaterBlender" layer before onClick is raised. TurnOff cancels a blend in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using VelvaLin.AudioSystem;
using VelvaLin.FsmSystem;
using UnityEngine;

namespace TomatoFeeding
{
    public class FoodBlender : MonoBehaviour
    {
        #region Fields

        [SerializeField] private Food foodPrefab;
        [SerializeField] public List<string> lisIngredient;
        [SerializeField] private DishManager dishManager;
        [SerializeField] private GameObject lights;
        [SerializeField] private float blendDuration = 1f;

        /// <summary>Its state "blend_food" blends the ingredients and completes with the food made (null when no food is made of them).</summary>
        public FsmGraph mainGraph;

        [Header("Sfx")] [SerializeField] public AudioAsset addIngredientSfx;

        [SerializeField] public AudioAsset blenderSfx;

        private Coroutine crBlend;

        public Action onClick;
        private bool isTouchDownValid, isTouchDownOnBlend;

        #endregion

        #region Unity Callbacks

        private void Awake()
        {
            // Entering the state starts Blend with CompleteAsync as the callback, so the graph's
            // state finishes with the blended food as its result.
            mainGraph.GetState("blend_food").OnStateEnter += () => Blend(mainGraph.CompleteAsync);
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
                OnTouchDown();
            else if (Input.GetMouseButtonUp(0))
                OnTouchUp();
        }

        #endregion

        #region Methods

        private void OnTouchDown()
        {
            isTouchDownValid = true;
            // Remembers whether the press began on the blender; a release over it counts as a
            // click only if this was true.
            isTouchDownOnBlend = HasThisAtMousePos(Input.mousePosition);
        }

        private void OnTouchUp()
        {
            if (isTouchDownValid && isTouchDownOnBlend && HasThisAtMousePos(Input.mousePosition))
                onClick?.Invoke();

            // Cleared after every release, so a release with no matching press, or after dragging
            // off, raises nothing.
            isTouchDownValid = isTouchDownOnBlend = false;
        }

        private bool HasThisAtMousePos(Vector2 mousePos)
        {
            // OverlapPoint returns a single collider on the layer; if that collider belongs to
            // another object, the hit counts as a miss.
            var col = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(mousePos), LayerMask.GetMask("WaterBlender"));
            return col != null && col.gameObject == gameObject;
        }

        public void AddIngredient(string foodId)
        {
            // Order and duplicates are kept, since the whole list is what the recipe lookup
            // matches against.
            lisIngredient.Add(foodId);
            AudioManager.Instance.PlaySfx(addIngredientSfx);
        }

        public void Blend(Action<Food> onBlendCompleted)
        {
            crBlend = StartCoroutine(BlendRoutine());

            IEnumerator BlendRoutine()
            {
                lights.SetActive(true);
                AudioManager.Instance.PlaySfx(blenderSfx);

                yield return new WaitForSeconds(blendDuration);

                // An empty list skips the lookup and yields null; for example, two ingredients
                // that match a row produce one food with that row's FoodId, parented to the
                // blender.
                var row = lisIngredient.Count > 0 ? TomatoFoodTable.GetRow_Use_ListIngredient(lisIngredient) : null;
                Food food = null;
                if (row != null)
                {
                    food = Instantiate(foodPrefab, transform);
                    food.SetFoodId(row.FoodId);
                }

                // Cleanup runs before the callback, so whatever the callback does starts from an
                // empty ingredient list and no blend marked as running.
                ClearIngredient();
                HideLights();
                crBlend = null;
                onBlendCompleted(food);
            }
        }

        /// <summary>Stops a blend under way.</summary>
        public void TurnOff()
        {
            // A stopped blend never reaches its callback, so the graph state it was started for is
            // not completed by this routine.
            if (crBlend != null)
                StopCoroutine(crBlend);

            crBlend = null;
            ClearIngredient();
            HideLights();
        }

        public void HideLights()
        {
            lights.SetActive(false);
        }

        public void ClearIngredient()
        {
            lisIngredient.Clear();
        }

        #endregion
    }
}
