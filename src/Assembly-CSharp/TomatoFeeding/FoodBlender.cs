using System;
using System.Collections.Generic;
using DG.Tweening;
using VelvaLin.AudioSystem;
using VelvaLin.GameSystem;
using VelvaLin.GameSystem.Core;
using VelvaLin.GameSystem.Extension;
using VelvaLin.SoundManager.Runtime;
using UnityEngine;

namespace TomatoFeeding
{
    public class FoodBlender : MonoBehaviour
    {
        #region Fields

        [SerializeField] private Food foodPrefab;
        [SerializeField] public List<string> lisIngredient;
        [SerializeField] private DishManager dishManager;

        [Header("Sfx")] [SerializeField] public AudioAsset addIngredientSfx;

        [SerializeField] public AudioAsset blenderSfx;

        private Coroutine crBlend;

        public Action onClick;
        private bool isTouchDownValid, isTouchDownOnBlend;

        #endregion

        #region Unity Callbacks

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
        }

        private void OnTouchUp()
        {
        }

        private bool HasThisAtMousePos(Vector2 mousePos)
        {
            return false;
        }

        public void AddIngredient(string foodId)
        {
        }

        public void Blend(Action<Food> onBlendCompleted)
        {
        }

        public void ClearIngredient()
        {
            lisIngredient.Clear();
        }

        #endregion
    }
}
