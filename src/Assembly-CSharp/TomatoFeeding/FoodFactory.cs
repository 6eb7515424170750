/*
 * Spawns unparented copies of one food prefab through a static Instance, which Awake sets; it
 * stays null until some factory has awakened, and each later Awake replaces it.
 */
using UnityEngine;

namespace TomatoFeeding
{
    public class FoodFactory : MonoBehaviour
    {
        #region Fields

        [SerializeField] private Food foodPrefab;

        #endregion

        #region Properties

        public static FoodFactory Instance { get; protected set; }

        #endregion

        #region Unity Callbacks

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
        }

        #endregion

        public Food SpawnFood()
        {
            return Instantiate(foodPrefab);
        }
    }
}
