/*
 * Displays one purchasable mission item. The owner sets Id and then calls UpdateUI, which reads
 * the price from the mission item table and the icon from the general item table. Clicks on the
 * buy button are passed to the owner through onClickBuy, so the purchase itself is handled
 * elsewhere.
 */
using System;
using GameItemSystem;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace TomatoFeeding
{
    public class TomatoMissionItemUI_InShop : MonoBehaviour
    {
        [SerializeField]
        private string id;
        
        public string Id
        {
            get => id;
            set => id = value;
        }
        
        [SerializeField]
        private UnityEngine.UI.Button buttonBuy;
        
        [SerializeField]
        private Image imageIcon;
        
        public Image ImageIcon => imageIcon;
        
        [SerializeField]
        private TextMeshProUGUI textPrice;
        
        public Action onClickBuy;

        void Awake()
        {
            buttonBuy.onClick.AddListener(ButtonBuy_OnClick);
        }

        public void UpdateUI()
        {
            TomatoMissionItemRow info = TomatoMissionItemTable.GetById(Id);
            ImageIcon.sprite = GameItemTable.GetIcon(Id);
            textPrice.text = info.Price.ToString();
        }

        private void ButtonBuy_OnClick()
        {
            // With no handler assigned, a click does nothing.
            onClickBuy?.Invoke();
        }
    }
}
