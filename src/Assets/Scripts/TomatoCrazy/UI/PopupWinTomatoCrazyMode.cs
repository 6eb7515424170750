/*
 * Win popup for the TomatoCrazy mode. Show fills in the coins, bullets and playing time and opens
 * the window, and Next or Home closes it at once, then runs its callback.
 */
using System;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoCrazy.UI
{
    /// <summary>The win popup: the coins won, the bullets and seconds left; Next and Home close it and call back.</summary>
    public class PopupWinTomatoCrazyMode : PopupBase
    {
        [SerializeField] private TextMeshProUGUI textCoin;
        [SerializeField] private TextMeshProUGUI textBullet;
        [SerializeField] private TextMeshProUGUI textPlayingTime;
        [SerializeField] private Button buttonNext;
        [SerializeField] private Button buttonHome;

        public Action next;
        public Action home;

        protected override void Awake()
        {
            base.Awake();
            // The fields are read at click time, so next and home may be assigned after Awake; a
            // null one is skipped.
            buttonNext.onClick.AddListener(() => Close(next));
            buttonHome.onClick.AddListener(() => Close(home));
        }

        public void Show(int coin, int bullet, int playingTime)
        {
            textCoin.text = $"+{coin}";
            textBullet.text = bullet.ToString();
            // Formats the seconds as minutes:seconds, so 95 gives "01:35", and the colon must be
            // escaped in a custom TimeSpan format. Because mm is only the minutes component, 3725
            // gives "02:05".
            textPlayingTime.text = TimeSpan.FromSeconds(playingTime).ToString(@"mm\:ss");
            window.Open();
        }

        private void Close(Action then)
        {
            window.CloseImmediate();
            then?.Invoke();
        }
    }
}
