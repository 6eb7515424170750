using UnityEngine;

namespace TomatoFeeding
{
    /// <summary>A food's plate: it stays under the food on its slot and goes to the dish pile once the food is eaten.</summary>
    public class Dish : MonoBehaviour
    {
        [SerializeField] private string dishId;
        [SerializeField] private GameObject boundsLight;
        [SerializeField] private int tutorialIndex;

        public Food currentFood;
        public Transform yellowArea;

        public string DishId => dishId;
        public int TutorialIndex => tutorialIndex;

        /// <summary>The spot of the yellow area where a food is put, if the area has one.</summary>
        public YellowAreaAP CurrentYellowAreaAP => yellowArea.GetComponentInChildren<YellowAreaAP>();

        /// <summary>
        /// Unity's null check on a component, so a destroyed food also counts as empty.
        /// </summary>
        public bool CheckEmpty()
        {
            return currentFood == null;
        }

        public Food SpawnFood()
        {
            // This leaves currentFood unset; the caller places the food.
            return FoodFactory.Instance.SpawnFood();
        }

        /// <summary>
        /// Back to scale one with the bounds light off.
        /// </summary>
        public void Normal()
        {
            transform.localScale = Vector3.one;
            boundsLight.SetActive(false);
        }

        public void TurnOffBoundsLight()
        {
            boundsLight.SetActive(false);
        }
    }

    /// <summary>A spot of a dish's yellow area; random: the food put there is chosen at random.</summary>
    public class YellowAreaAP : MonoBehaviour
    {
        public bool isRandom;
    }
}
