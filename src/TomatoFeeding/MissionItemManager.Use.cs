using GameItemSystem;

namespace TomatoFeeding
{
    /// <summary>The bar of mission items: using one spends one owned; after a special food the items pulse until the next food is fed.</summary>
    public partial class MissionItemManager
    {
        public void UseItem(string itemId)
        {
            if (InventoryDI.GetAmount(itemId) > 0)
                InventoryDI.Add(itemId, -1L);

            onUseItem?.Invoke(itemId);
        }

        public void TurnOn()
        {
            gameObject.SetActive(true);
            foreach (var item in listMissionItem)
            {
                item.ActiveAnimScale(true);
            }
        }

        /// <summary>The food the player has just fed the tomato.</summary>
        public void SetFoodPicked(Food food)
        {
            foreach (var item in listMissionItem)
            {
                item.ActiveAnimScale(false);
            }
        }
    }
}
