/*
 * Win popup. Awake turns clicks on Next and Home into the ClickNext and ClickHome events, and Show
 * opens the window. The coin label shows whatever SetTextRewardCoin last wrote, so it should be
 * set before Show.
 */
using System;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoJigsaw.UI
{
    /// <summary>The win popup: the coins won, Next and Home.</summary>
    public class PopupWinTomatoJigsawMode : PopupBase
    {
        [SerializeField] private Button buttonNext;
        [SerializeField] private Button buttonHome;
        [SerializeField] private TextMeshProUGUI textRewardCoin;

        public event Action ClickNext;
        public event Action ClickHome;

        protected override void Awake()
        {
            base.Awake();
            buttonNext.onClick.AddListener(() => ClickNext?.Invoke());
            buttonHome.onClick.AddListener(() => ClickHome?.Invoke());
        }

        public void Show()
        {
            window.OpenWindow();
        }

        public void SetTextRewardCoin(string coin)
        {
            // The string is shown exactly as given, so the caller does any number formatting.
            textRewardCoin.text = coin;
        }
    }
}
