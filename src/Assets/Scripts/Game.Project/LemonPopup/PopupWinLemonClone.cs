/*
 * Shows the win result and its rewarded-ad multiplier. On open it plays the win and coin sounds,
 * credits coinRewardBase coins at once and shows that amount, then reveals the ads panel after
 * half a second. Each rewarded ad takes the next multiplier from multiRewardValues using the
 * clock's cAutoCount, and credits only the difference over what the clock already counts. The No
 * Thanks button only sets a flag, which Update reads to swap the ads panel for the scene-change
 * panel. Next and Home close the window before calling their callbacks.
 */
using System;
using System.Collections;
using DataSystem.Constants;
using DataSystem.Money;
using Firebase.Analytics;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.AudioSystem;
using VelvaLin.WindowSystem;

namespace Lemon
{
	public class PopupWinLemonClone : PopupBase
	{
		[SerializeField]
		private Button buttonNext;

		[SerializeField]
		private Button buttonHome;

		[SerializeField]
		private Button buttonMultiRewardByAds;

		[SerializeField]
		private Button buttonNoThanks;

		[SerializeField]
		private TextMeshProUGUI textCoinReward;

		[SerializeField]
		private MultipleClockHorizontal multipleClock;

		[SerializeField]
		private MoneyDisplayerSystem.MoneyDisplayer coinDisplayer;

		[SerializeField]
		private GameObject panelAds;

		[SerializeField]
		private GameObject panelChangeScene;

		[SerializeField]
		[Header("Audio")]
		private AudioAsset soundWin;

		[SerializeField]
		private AudioAsset soundCoin;

		public Action next;

		public Action home;

		public int coinRewardBase;

		private bool noThanksCheck;

		private string whereString;

		/// <summary>
		/// Multipliers offered in order; the array length also sets how many steps the clock is
		/// initialized with.
		/// </summary>
		private readonly float[] multiRewardValues = { 3f, 5f, 7f, 9f };

		protected override void Awake()
		{
			base.Awake();
			buttonNext.onClick.AddListener(ButtonNext_OnClick);
			buttonHome.onClick.AddListener(ButtonHome_OnClick);
			buttonMultiRewardByAds.onClick.AddListener(ButtonMultiRewardByAds_OnClick);
			buttonNoThanks.onClick.AddListener(ButtonNoThanks_OnClick);
		}

		private void ButtonNoThanks_OnClick()
		{
			noThanksCheck = true;
		}

		private void Update()
		{
			// Checking activeSelf makes the swap happen once, and waits while OpenTimeline still
			// has the ads panel hidden.
			if (noThanksCheck && panelAds.activeSelf)
			{
				panelAds.SetActive(false);
				panelChangeScene.SetActive(true);
			}
		}

		protected override void OnWindowOpen(WindowEventData eventData)
		{
			base.OnWindowOpen(eventData);
			// Reset on each open so an earlier refusal does not hide the ads panel again.
			noThanksCheck = false;
			AudioManager.Instance.PlaySfx(soundWin);
			AudioManager.Instance.PlaySfx(soundCoin);
			MoneyDI.PlusMoney(MoneyType.Coin, coinRewardBase, ObjectGo.WIN_GAME, nameof(OnWindowOpen));
			textCoinReward.SetText("+" + coinRewardBase);
			multipleClock.Initialize(multiRewardValues.Length);
			buttonMultiRewardByAds.gameObject.SetActive(true);
			StartCoroutine(OpenTimeline());
		}

		private IEnumerator OpenTimeline()
		{
			panelAds?.SetActive(value: false);
			panelChangeScene?.SetActive(value: false);
			yield return new WaitForSeconds(0.5f);
			panelAds?.SetActive(value: true);
		}

		private void ButtonNext_OnClick()
		{
			window.CloseWindow();
			next?.Invoke();
		}

		private void ButtonHome_OnClick()
		{
			window.CloseWindow();
			home?.Invoke();
		}

		private void ButtonMultiRewardByAds_OnClick()
		{
			// Read when the button is clicked, before the ad is shown, so the finish callback uses
			// this value.
			float multi = multiRewardValues[multipleClock.cAutoCount + 1];
			AdsManager.Rewarded.Show(whereString, nameof(ButtonMultiRewardByAds_OnClick)).SetOnFinishWork(wt =>
			{
				if (!wt.Content.Success)
				{
					return;
				}
				AudioManager.Instance.PlaySfx(soundCoin);
				// Tops up rather than repays: with base 100, new multiplier 5 and clock multiplier
				// 3, it adds 500 - 300 = 200.
				MoneyDI.PlusMoney(MoneyType.Coin, (int)(coinRewardBase * multi) - (int)(coinRewardBase * multipleClock.multi), ObjectGo.WIN_GAME, nameof(ButtonMultiRewardByAds_OnClick));
				multipleClock.ChangeMultiple(multi);
				textCoinReward.SetText("+" + (int)(coinRewardBase * multi));
				// Hidden once cAutoCount reaches the last index, 3 for four values.
				buttonMultiRewardByAds.gameObject.SetActive(multipleClock.cAutoCount < multiRewardValues.Length - 1);
			});
		}

		public void SetWhere(string item)
		{
			whereString = item;
		}
	}
}
