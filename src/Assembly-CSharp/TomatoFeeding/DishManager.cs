/*
 * Fills, picks and resets a scene's dishes of food, working from serialized references to the
 * dishes, the tomato character, the blender, tutorial hand objects and three mission items. Food
 * ids are turned into food objects placed on free dishes, and the character is then told to
 * refresh its food info. Random picks choose an empty dish for placement or an occupied one to
 * hand to PackageFoodAnimation. A public list of the food ids the tomato still needs is shrunk by
 * callers through RemoveFoodID. Several mission and blender handlers here only write a log line.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using VelvaLin.AudioSystem;
using VelvaLin.SaveGameSystem;
using VelvaLin.TabSystem;

namespace TomatoFeeding
{
    public partial class DishManager : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Pool that every search here filters; a dish counts as free through its own CheckEmpty
        /// and yellow-area state, not through any flag kept in this class.
        /// </summary>
        [SerializeField] private List<Dish> listDish;
        [SerializeField] private TomatoFeedingCharacter tomatoCharacter;
        [SerializeField] private TomatoFeedingMode tomatoFeedingMode;
        [SerializeField] private FoodBlender foodBlender;


        [SerializeField] private GameObject handTutorial;
        [SerializeField] private GameObject handClickBlender;
        [SerializeField] private GameObject handClickShop;
        [SerializeField] private GameObject handTutorialItem;

        [Header("Mission")] [SerializeField] private MissionItem scissorItem;
        [SerializeField] private MissionItem flashLightItem;
        [SerializeField] private MissionItem candyItem;

        /// <summary>
        /// Hidden from the Inspector but public, so other code fills it; duplicates are allowed and
        /// RemoveFoodID drops only the first match.
        /// </summary>
        [HideInInspector] public List<string> listFoodTomatoNeed = new List<string>();

        private Coroutine currentCoroutineTutorial;

        private MissionType currentMissionType;

        private bool useFlashLight, useSpecialFood, useScissor;

        #endregion

        public void SpawnAllFoodWithFoodRequired(string foodIdRequired)
        {
            var completeListFoodIdNeedSpawn = CompleteListFoodIdNeedSpawn(foodIdRequired);

            foreach (var food in completeListFoodIdNeedSpawn)
            {
                Dish dish = null;

                // Takes the first empty dish, in list order, whose CurrentYellowAreaAP is still
                // null, so list order decides which dish each id lands on.
                foreach (var dis in listDish.FindAll(d => d.CheckEmpty()))
                {
                    if (dis.CurrentYellowAreaAP != null) continue;

                    dish = dis;
                    break;
                }

                // One failed search ends the whole loop, so later ids in the list get no food, but
                // SetInfoFoods still runs afterwards.
                if (dish == null)
                {
                    Debug.Log("Dish not found");
                    break;
                }

                var currentFood = dish.SpawnFood();

                currentFood.SetFoodId(food);
                // Parenting to the dish and then zeroing the local position puts the food at the
                // dish's pivot, whatever the prefab's own position was.
                currentFood.SetParent(dish.transform);
                currentFood.transform.localPosition = Vector3.zero;

                dish.currentFood = currentFood;
                dish.CurrentYellowAreaAP.isRandom = true;
            }

            tomatoCharacter.SetInfoFoods();
        }

        private List<string> CompleteListFoodIdNeedSpawn(string foodIdRequired)
        {
            Debug.Assert(false,"not Support");
            return null;
        }

        public Dish GetFirstDishEmpty()
        {
            // Keeps dishes that are empty and whose yellowArea has no child objects; despite the
            // name, the returned dish is chosen with Random() rather than by order.
            var listDishResult =
                listDish.FindAll(d => d.CheckEmpty()).FindAll(d => d.yellowArea.transform.childCount <= 0);
            return listDishResult.Random();
        }

        public void PackageRandomFood(string foodIdRequired)
        {
            // Only dishes holding a food are candidates, so the random pick always refers to a
            // dish with something to package.
            var listDishReal = new List<Dish>();

            listDish.ForEach(dish =>
            {
                if (dish.currentFood != null)
                {
                    listDishReal.Add(dish);
                }
            });

            var dishRandom = listDishReal.Random();

            PackageFoodAnimation(dishRandom, foodIdRequired);
        }

        public void CheckTutorial(MissionType _currentMissionType, float timeWait = 3)
        {
            StartCoroutine(WaitRoutine());

            IEnumerator WaitRoutine()
            {
                yield return new WaitForSeconds(timeWait);
            }
        }

        public void SetTutorial()
        {
        }

        public void RemoveFoodID(string foodID)
        {
            listFoodTomatoNeed.Remove(foodID);
        }

        private void DeActiveAnimDish()
        {
            foreach (var dish in listDish)
            {
                // Packaged food is skipped and keeps its current scale; every other food gets
                // scale one and its dish goes back to Normal.
                if (dish.currentFood == null) continue;
                if (dish.currentFood.IsPackaged) continue;

                dish.currentFood.transform.localScale = Vector3.one;
                Debug.Log($"XXXXXxx - {dish.currentFood.name}");
                dish.Normal();
            }
        }

        private void DeactiveAnimMissionItem()
        {
            // Resets the three mission items to scale one; all three serialized references must be
            // assigned.
            var listMissionItem = new List<MissionItem> { scissorItem, candyItem, flashLightItem };
            foreach (var item in listMissionItem)
            {
                item.transform.localScale = Vector3.one;
            }
        }

        public void BlenderMixCheck()
        {
            Debug.Log("FF - BlenderMixCheck");
        }

        public void UseFlashLight()
        {
            Debug.Log("FF - UseFlashLight");
        }

        public void UseScissorCutTheBag()
        {
            Debug.Log("FF - UseScissorCutTheBag");
        }

        public void UseCandyFood()
        {
            Debug.Log("FF - UseScissorCutTheBag");
        }

        public void ActiveShopTutorial(bool active)
        {
            // Shows or hides the hand hint pointing at the shop.
            handClickShop.SetActive(active);
        }

        public Vector3 GetScreenPosition(Vector3 position)
        {
            // Converts a world position to screen pixels through Camera.main, for example to place
            // UI over a dish.
            return Camera.main.WorldToScreenPoint(position);
        }
    }
}
