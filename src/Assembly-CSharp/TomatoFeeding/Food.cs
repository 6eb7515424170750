/*
 * Food item view that stores an id, fills its icon and name label from TomatoFoodTable, switches
 * between normal and packaged visuals, and attaches to or detaches from a parent transform.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoFeeding
{
    public partial class Food : MonoBehaviour
    {
        #region Fields

        [SerializeField] private string foodId;
        [SerializeField] private SpriteRenderer srIcon;
        [SerializeField] private TextMeshPro textFoodName;
        [SerializeField] private GameObject normalVisual;
        [SerializeField] private GameObject packagedVisual;

        #endregion

        #region Properties

        public string FoodId => foodId;
        public bool IsPackaged { get; protected set; }

        #endregion

        // Call From Dish
        public void SetFoodId(string foodId)
        {
            this.foodId = foodId;
            srIcon.sprite = TomatoFoodTable.GetIcon(foodId);
            textFoodName.text = TomatoFoodTable.GetFoodName(foodId);
        }

        public void SetPackagedValue(bool isPackaged)
        {
            IsPackaged = isPackaged;
            // Only true switches the visuals; passing false updates IsPackaged but leaves
            // whichever visual is currently active unchanged.
            if (isPackaged)
            {
                normalVisual.SetActive(false);
                packagedVisual.SetActive(true);
            }
        }

        public void SetParent(Transform parent)
        {
            transform.SetParent(parent);
            // Reset after reparenting so the food sits at the parent's origin instead of keeping
            // its old offset.
            transform.localPosition = Vector3.zero;
        }

        public void DestroySelf()
        {
            Destroy(gameObject);
        }

        public void ReleaseFromDish()
        {
            // A null parent moves the object to the scene root.
            transform.SetParent(null);
            Normal();
        }
    }
}
