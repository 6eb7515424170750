using System.Collections.Generic;
using Billing;
using GameItemSystem;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoFeeding
{
    /// <summary>The in-app shop of mission items: each shows its icon and price; its Buy is an in-app purchase of the item.</summary>
    public class ShopPopup : PopupBase
    {
        [SerializeField] private List<TomatoMissionItemUI_InShop> listItem;
        [SerializeField] private Button buttonClose;

        protected override void Awake()
        {
            base.Awake();
            buttonClose.onClick.AddListener(window.CloseWindow);
        }

        public void Init()
        {
            foreach (var item in listItem)
            {
                item.UpdateUI();
                item.onClickBuy = () => Buy(item.Id);
            }
        }

        /// <summary>A paid purchase adds one of the item; an unpaid one nothing.</summary>
        private void Buy(string itemId)
        {
            if (BillingClient.Purchase(itemId))
                InventoryDI.Add(itemId);
        }
    }
}
