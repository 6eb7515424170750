/*
 * A UI slot for one mission item that shows the player's inventory count for its configured id. It
 * subscribes to inventory changes in Start, refreshes the count when its own id changes, and
 * disposes the subscription on destroy.
 */
using DG.Tweening;
using GameItemSystem;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.RxSystem;

namespace TomatoFeeding
{
    public class MissionItem : MonoBehaviour
    {
        [SerializeField] private string itemId;

        [SerializeField] private Image imageIcon;
        [SerializeField] private TextMeshProUGUI textAmount;
        [SerializeField] private DraggableUI draggableUI;
        [SerializeField] private DOTweenAnimation scaleAnim;

        private Disposable gameItemSubscription;
        
        public string ItemId => itemId;
        public DraggableUI DraggableUI => draggableUI;

        private void Awake()
        {
            // Awake first writes the table price into the amount label, and Start then overwrites
            // it with the inventory amount, so the price shows only until Start runs.
            int price = TomatoMissionItemTable.GetPrice(itemId);
            textAmount.text = price.ToString();
        }
        
        private void Start()
        {
            gameItemSubscription = InventoryDI.OnGameItemChanged.Subscribe(OnGameItemChanged);
            UpdateAmount();
        }

        private void OnDestroy()
        {
            gameItemSubscription?.Dispose();
        }
        
        private void OnGameItemChanged(string itemId)
        {
            // Inventory change events carry any item id, so only a matching one triggers a
            // refresh.
            if (itemId != this.itemId)
                return;
            
            UpdateAmount();
        }

        private void UpdateAmount()
        {
            int amount = (int)InventoryDI.GetAmount(itemId);
            textAmount.text = amount.ToString();
        }
        
        public void ActiveAnimScale(bool active)
        {
            if(active)
                scaleAnim.DOPlay();
            else
                scaleAnim.DOPause();
        }
    }
}
