/*
 * Lose popup for a level. Awake turns clicks on Replay and Home into the ClickReplay and ClickHome
 * events. Show writes the level number into its label and opens the window inherited from
 * PopupBase.
 */
using System;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoJigsaw.UI
{
    /// <summary>The lose popup: the level lost, Replay and Home.</summary>
    public class PopupLoseTomatoJigsawMode : PopupBase
    {
        [SerializeField] private Button buttonReplay;
        [SerializeField] private Button buttonHome;
        [SerializeField] private TextMeshProUGUI textLevel;

        public event Action ClickReplay;
        public event Action ClickHome;

        protected override void Awake()
        {
            // base.Awake is called so PopupBase's own setup still runs; overriding without it
            // would skip that.
            base.Awake();
            // The ?. makes a click with no subscriber do nothing instead of throwing.
            buttonReplay.onClick.AddListener(() => ClickReplay?.Invoke());
            buttonHome.onClick.AddListener(() => ClickHome?.Invoke());
        }

        /// <summary>Opens the popup showing the level.</summary>
        public void Show(int level)
        {
            textLevel.text = $"Level {level}";
            window.OpenWindow();
        }
    }
}
