using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace TomatoFeeding
{
    /// <summary>The dish pile: the dish of each food the tomato has eaten, one on another.</summary>
    public partial class DishManager
    {
        [SerializeField] private Transform dishPile;
        [SerializeField] private float dishHeight = 0.15f;

        public readonly Queue<Dish> dishQueue = new Queue<Dish>();

        public static DishManager Ins { get; private set; }

        public Dish CurrentDish => dishQueue.Count > 0 ? dishQueue.Peek() : null;

        private void Awake()
        {
            Ins = this;
        }

        /// <summary>A level starts: the pile is cleared and the tomato learns the foods it may ask for.</summary>
        public void Init(int level)
        {
            foreach (var dish in dishQueue)
            {
                Destroy(dish.gameObject);
            }

            dishQueue.Clear();
            tomatoCharacter.SetInfoFoods();
        }

        public void PushOneDish(Dish dish)
        {
            dish.transform.SetParent(dishPile);
            dish.transform.localPosition = new Vector3(0f, dishHeight * dishQueue.Count, 0f);
            dish.Normal();
            dishQueue.Enqueue(dish);
        }

        public void PackageFoodAnimation(Dish dish, string foodId)
        {
            dish.currentFood.SetFoodId(foodId);
            dish.currentFood.SetPackagedValue(true);
            dish.currentFood.transform.DOScale(Vector3.one * 1.2f, 0.25f).SetLoops(2, LoopType.Yoyo);
        }
    }
}
