/*
 * Shows the win popup for the tomato feeding mode. Callers set the base coin reward and the next
 * and home callbacks through chained setters. On open, a coroutine picks a button panel from the
 * player's coin balance, refreshes the coin display, then starts a four-slot multiplier clock. The
 * ad button stops the clock and picks a multiplier from its position. After a completed ad it
 * credits only the coins above the base. Continue sets a flag that Update reads to swap the ad
 * panel for the scene-change panel.
 */
using System.Collections;
using DataSystem.Money;
using VelvaLin.AnalyticsSystem;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.CoroutineSystem;
using VelvaLin.WindowSystem;

namespace TomatoFeeding
{
    public class PopupWinTomatoFeedingMode : PopupBase
    {
        [SerializeField] private Button buttonNext;

        [SerializeField] private Button buttonHome;
        [SerializeField] private Button buttonMultiRewardByAds;
        [SerializeField] private TextMeshProUGUI textCoinReward;
        [SerializeField] private MultipleClockHorizontal multipleClock;
        [SerializeField] private MoneyDisplayerSystem.MoneyDisplayer coinDisplayer;
        [SerializeField] private Button buttonContinue;
        [SerializeField] private GameObject panelButtonAds;
        [SerializeField] private GameObject panelButtonChangeScene;

        public System.Action next;
        public System.Action home;

        public int coinRewardBase;

        /// <summary>
        /// Set by Continue and never cleared in this class. Update polls it every frame.
        /// </summary>
        private bool noThanksCheck;
        
        protected override void Awake()
        {
            base.Awake();
            buttonNext.onClick.AddListener(ButtonNext_OnClick);
            buttonHome.onClick.AddListener(ButtonHome_OnClick);
            buttonMultiRewardByAds.onClick.AddListener(ButtonMultiRewardByAds_OnClick);
            buttonContinue.onClick.AddListener(ButtonContinue_OnClick);
        }

        /// <summary>
        /// Returns this so setup calls can chain, e.g. SetCoin(50).SetNextCb(a).SetHomeCb(b).
        /// </summary>
        public PopupWinTomatoFeedingMode SetCoin(int coin)
        {
            coinRewardBase = coin;
            return this;
        }

        public PopupWinTomatoFeedingMode SetNextCb(System.Action next)
        {
            this.next = next;
            return this;
        }

        public PopupWinTomatoFeedingMode SetHomeCb(System.Action home)
        {
            this.home = home;
            return this;
        }

        private void ButtonContinue_OnClick()
        {
            noThanksCheck = true;
        }

        private void Update()
        {
            // The activeSelf check makes the swap run once, on the first frame after Continue
            // while the ad panel is showing.
            if (noThanksCheck && panelButtonAds.activeSelf)
            {
                panelButtonAds.SetActive(false);
                panelButtonChangeScene.SetActive(true);
            }
        }

        protected override void OnWindowOpen(WindowEventData eventData)
        {
            base.OnWindowOpen(eventData);
            StartCoroutine(OpenTimeline());
        }

        private IEnumerator OpenTimeline()
        {
            // The ad panel shows only when the balance is at least 100. Below that, the
            // scene-change buttons show at once.
            bool isCoinOutOfTargets = (MoneyDI.GetAmount(MoneyType.Coin) >= 100);
            panelButtonAds.SetActive(isCoinOutOfTargets);
            panelButtonChangeScene.SetActive(!isCoinOutOfTargets);
            yield return YieldFactory.GetWaitForSecond(2 / 3f);

            coinDisplayer.DisplayFromCurrentValue();
            yield return YieldFactory.GetWaitForSecond(1.33f);

            const int multiRewardCount = 4;
            multipleClock.Initialize(multiRewardCount);

            // The text is empty when the multiplier is 1, otherwise e.g. "x3".
            textCoinReward.SetText(multipleClock.multi == 1 ? "" : ("x" + multipleClock.multi));
        }

        private void ButtonNext_OnClick()
        {
            next?.Invoke();
        }

        private void ButtonHome_OnClick()
        {
            home?.Invoke();
        }

        private void ButtonMultiRewardByAds_OnClick()
        {
            multipleClock.StopClock();

            float[] multiRewardValues = { 3f, 5f, 7f, 9f };
            // The index is cAutoCount + 1, so cAutoCount must be in -1..2 for this four-entry
            // table. For example, cAutoCount 0 picks 5.
            float multi = multiRewardValues[multipleClock.cAutoCount + 1];

            AdsManager.Instance.TryShowRewardedAd(wt =>
            {
                // The clock restarts whatever the ad result, so an ad that doesn't complete leaves
                // the popup as it was.
                multipleClock.RunClock();

                if (wt.Content != ShowRewardedResult.Completed)
                {
                    return;
                }

                Debug.Log("Multi: " + multi);

                coinDisplayer.SetMoneyValue((int)(coinRewardBase * multi));

                // The display shows the full amount, but only the surplus is added. For example,
                // base 40 with multi 5 shows 200 and adds 160. The int cast truncates fractions.
                MoneyDI.PlusMoney(MoneyType.Coin, (int)(coinRewardBase * multi - coinRewardBase), name, nameof(ButtonMultiRewardByAds_OnClick));

                multipleClock.ChangeMultiple(null);

                textCoinReward.SetText("x" + multi);

                // Hides the ad button once cAutoCount reaches 3.
                buttonMultiRewardByAds.gameObject.SetActive(multipleClock.cAutoCount < 3);

                AnalyticsApi.instance.logEvent("WinGuess_Reward_Click", null);
            });
        }
    }
}
