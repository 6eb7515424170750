/*
 * Lose popup for the TomatoCrazy mode. Show writes the coin count and opens the window, and each
 * button closes the window at once and then runs its callback.
 */
using System;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoCrazy.UI
{
    /// <summary>The lose popup: the coins won (none); Replay and Home close it and call back.</summary>
    public class PopupLoseTomatoCrazyMode : PopupBase
    {
        [SerializeField] private TextMeshProUGUI textCoin;
        [SerializeField] private Button buttonReplay;
        [SerializeField] private Button buttonHome;

        public Action replay;
        public Action home;

        protected override void Awake()
        {
            base.Awake();
            // The lambdas read replay and home at click time, so callbacks assigned after Awake
            // still run, and an unassigned one is skipped.
            buttonReplay.onClick.AddListener(() => Close(replay));
            buttonHome.onClick.AddListener(() => Close(home));
        }

        public void Show(int coin)
        {
            textCoin.text = $"+{coin}";
            window.Open();
        }

        private void Close(Action then)
        {
            // Closing first means the callback runs with the popup already hidden.
            window.CloseImmediate();
            then?.Invoke();
        }
    }
}
