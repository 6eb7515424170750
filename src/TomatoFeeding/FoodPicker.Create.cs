/*
 * Fills the picker's slots with a level's foods and records them in foodDatas, which other code
 * reads to find the asked food. CreateFood draws count ids from the Normal food rows, passing the
 * ids drawn so far, and marks the food at one random index NONE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TomatoFeeding
{
    /// <summary>Creates a level's foods on the picker's slots: different foods of the table, one of them (NONE) the one the tomato asks for.</summary>
    public partial class FoodPicker
    {
        [SerializeField] private Food foodPrefab;
        [SerializeField] private List<Transform> listSlot;

        public FoodData[] foodDatas = new FoodData[0];

        public void CreateFood(MissionType missionType, int count)
        {
            var foodIds = new List<string>();
            // The int overload of Range excludes its top, so with count 3 asked is 0, 1 or 2 and
            // exactly one food gets NONE; listSlot needs at least count entries.
            int asked = UnityEngine.Random.Range(0, count);
            foodDatas = new FoodData[count];

            for (int i = 0; i < count; i++)
            {
                string foodId = TomatoFoodTable.GetRandomRow_By_FoodType(TomatoFoodType.Normal, foodIds).FoodId;
                foodIds.Add(foodId);

                var food = Instantiate(foodPrefab);
                food.name = foodId;
                food.SetFoodId(foodId);
                food.SetParent(listSlot[i]);
                food.mission = i == asked ? MissionType.NONE : missionType;
                foodDatas[i] = new FoodData { food = food };
            }
        }
    }

    [Serializable]
    public class FoodData
    {
        public Food food;
    }
}
