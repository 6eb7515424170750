/*
 * One serialized row of food data: an id, a type, a name, a Resources path for the icon and up to
 * two ingredient ids, with the icon and the ingredient list built on first access.
 */
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.DataTableSystem.SoTableSystem;
using System;

namespace TomatoFeeding
{
    [Serializable]
    public class TomatoFoodRow
    {
        [SerializeField] private string foodId;
        [SerializeField] private TomatoFoodType foodType;
        [SerializeField] private string foodName;
        [SerializeField] private string linkIcon;

        [SerializeField] private string ingredient1;
        [SerializeField] private string ingredient2;

        /// <summary>
        /// Marked NonSerialized so these caches are built at runtime rather than stored with the
        /// table.
        /// </summary>
        [NonSerialized] private Sprite iconCached;
        [NonSerialized] private List<string> listIngredient = null;

        public string FoodId => foodId;
        public TomatoFoodType FoodType => foodType;
        public string FoodName => foodName;

        public Sprite Icon
        {
            get
            {
                if (iconCached == null)
                {
                    // A failed load leaves the cache null, so the next access tries the load again
                    // and logs again.
                    iconCached = Resources.Load<Sprite>(linkIcon);
                    if (iconCached == null)
                    {
                        Debug.LogError($"no icon {foodId} {linkIcon}");
                    }
                }

                return iconCached;
            }
        }

        public List<string> ListIngredient
        {
            get
            {
                if (listIngredient == null)
                {
                    // Null or empty ingredient fields are skipped, so a row with only ingredient1
                    // set yields a one-element list.
                    listIngredient = new();
                    if (!string.IsNullOrEmpty(ingredient1))
                    {
                        listIngredient.Add(ingredient1);
                    }

                    if (!string.IsNullOrEmpty(ingredient2))
                    {
                        listIngredient.Add(ingredient2);
                    }
                }

                return listIngredient;
            }
        }
    }
}
