/*
 * Table asset of food rows keyed by food id, with static lookups through the shared instance.
 * Lookups by id return the name, icon or ingredients, lookups by food type return filtered or
 * random rows, and a lookup by ingredient set finds the food those ingredients make.
 */
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.DataTableSystem.SoTableSystem;
using System.Linq;

namespace TomatoFeeding
{
    [CreateAssetMenu(fileName = "TomatoFoodTable", menuName = "Tables/Create TomatoFoodTable")]
    public class TomatoFoodTable : SoTableOneId<TomatoFoodTable, TomatoFoodRow, string>
    {
        protected override string MainPath => "GameData/TomatoFood/TomatoFoodTable";

        protected override string GetRowId(TomatoFoodRow row)
        {
            return row.FoodId;
        }
        
        public static string GetFoodName(string foodId)
        {
            return Ins.GetRow(foodId).FoodName;
        }
        public static Sprite GetIcon(string foodId)
        {
            var row = Ins.GetRow(foodId);
            // Unlike the name and ingredient lookups, a missing id here yields a null icon.
            return row == null ? null : row.Icon;
        }
        public static List<string> GetListIngredient(string foodId)
        {
            return Ins.GetRow(foodId).ListIngredient;
        }
        
        public static List<TomatoFoodRow> GetListRow_By_FoodType(TomatoFoodType foodType)
        {
            return Ins._gameRows.Where(r => r.FoodType == foodType).ToList();
        }
        public static TomatoFoodRow GetRandomRow_By_FoodType(TomatoFoodType foodType)
        {
            var list = Ins._gameRows.Where(r => r.FoodType == foodType).ToList();
            // The integer Random.Range excludes its upper bound, so the index falls from 0 to
            // Count-1.
            var random = Random.Range(0, list.Count);
            return list[random];
        }
        public static TomatoFoodRow GetRandomRow_By_FoodType(TomatoFoodType foodType, List<string> excludeList)
        {
            var list = Ins._gameRows.Where(r => r.FoodType == foodType && !excludeList.Contains(r.FoodId)).ToList();
            var random = Random.Range(0, list.Count);
            return list[random];
        }
        
        public static TomatoFoodRow GetRow_Use_ListIngredient(List<string> listIngredient)
        {
            // Returns the first row whose ingredients match, or null if no row matches.
            return Ins._gameRows.FirstOrDefault(r => IsMatchListIngredient(r.ListIngredient, listIngredient));
        }

        private static bool IsMatchListIngredient(List<string> listIngredient1, List<string> listIngredient2)
        {
            // Compares the lists as unordered collections by sorting both and matching element by
            // element, so [a, b] matches [b, a] but [a, a] does not match [a].
            return listIngredient1.Count == listIngredient2.Count &&
                   listIngredient1.OrderBy(i => i).SequenceEqual(listIngredient2.OrderBy(i => i));
        }
    }
}
