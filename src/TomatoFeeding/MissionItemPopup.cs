using System;
using System.Collections.Generic;
using GameItemSystem;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoFeeding
{
    /// <summary>The mission items to use (each with its owned amount): one owned is used and the popup closes; with none owned the shop opens.</summary>
    public class MissionItemPopup : PopupBase
    {
        [SerializeField] private List<MissionItem> listItem;
        [SerializeField] private TextMeshProUGUI textLevel;
        [SerializeField] private Button buttonClose;

        private Action<string> onUseItem;

        protected override void Awake()
        {
            base.Awake();
            foreach (var item in listItem)
            {
                item.GetComponent<Button>().onClick.AddListener(() => ButtonItem_OnClick(item.ItemId));
            }

            buttonClose.onClick.AddListener(window.CloseWindow);
        }

        public void Init(Action<string> onUseItem, int level)
        {
            this.onUseItem = onUseItem;
            textLevel.text = "Lv." + level;
            foreach (var item in listItem)
            {
                item.gameObject.SetActive(true);
            }
        }

        protected void ShowOnly(Predicate<string> isShown)
        {
            foreach (var item in listItem)
            {
                item.gameObject.SetActive(isShown(item.ItemId));
            }
        }

        private void ButtonItem_OnClick(string itemId)
        {
            if (InventoryDI.GetAmount(itemId) <= 0)
            {
                VelvaLin.WindowSystem.WindowManager.OpenWindow<ShopPopup>().Init();
                return;
            }

            window.CloseWindow();
            onUseItem?.Invoke(itemId);
        }
    }

    /// <summary>The mission items usable at the blender: the scissor in a MAGIC mission, the flashlight in the others; the special food in both.</summary>
    public class FoodBlenderPopup : MissionItemPopup
    {
        public void Init(Action<string> onUseItem, int level, bool isMagic)
        {
            Init(onUseItem, level);
            ShowOnly(itemId => itemId == (isMagic ? "item_scissor" : "item_flashlight") || itemId == "item_special_food");
        }
    }
}
