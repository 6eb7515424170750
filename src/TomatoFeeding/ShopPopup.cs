using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoFeeding
{
    /// <summary>The in-app shop of mission items: each shows its icon and price.</summary>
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
            }
        }
    }
}
