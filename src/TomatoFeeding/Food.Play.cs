using UnityEngine;

namespace TomatoFeeding
{
    /// <summary>A food on its slot: picked up and dragged by FoodPicker, highlighted (hover), eaten or hidden; its dish goes to the pile once eaten.</summary>
    public partial class Food
    {
        public const string FOOD_ID_fish_woman = "fish_woman";
        public const string FOOD_ID_pudding = "pudding";
        public const string FOOD_ID_steak = "steak";
        public const string FOOD_ID_burger = "burger";

        [SerializeField] private GameObject hoverVisual;

        public Dish dish;

        /// <summary>NONE on the food the tomato asks for, the level's mission type on the others.</summary>
        public MissionType mission;

        private Vector3 pickedLocalPosition;

        public bool IsHovering { get; private set; }

        public Collider2D ColliderFood2D => GetComponent<Collider2D>();

        public string foodName => TomatoFoodTable.GetFoodName(foodId);

        public void Hover(bool hover)
        {
            IsHovering = hover;
            hoverVisual.SetActive(hover);
        }

        public void PickUpFood()
        {
            pickedLocalPosition = transform.localPosition;
        }

        public Vector2 GetWorldPos()
        {
            return transform.position;
        }

        public void SetWorldPosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }

        public void ReleaseFood()
        {
            transform.localPosition = pickedLocalPosition;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Normal()
        {
            Hover(false);
            transform.localScale = Vector3.one;
        }
    }
}
