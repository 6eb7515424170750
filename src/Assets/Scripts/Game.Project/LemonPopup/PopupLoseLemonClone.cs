/*
 * Runs the lose popup: replay and home close the window and then call the caller-supplied
 * callbacks, while a revive offer appears half a second after opening. Declining the offer swaps
 * it for the change-scene panel. A successful rewarded ad is handled as a replay.
 */
using System;
using System.Collections;
using Firebase.Analytics;
using Spine.Unity;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.WindowSystem;

namespace Lemon
{
	public class PopupLoseLemonClone : PopupBase
	{
		[SerializeField]
		private Button buttonReplay;

		[SerializeField]
		private Button buttonHome;

		[SerializeField]
		private Button buttonAdsRevive;

		[SerializeField]
		private Button buttonNothanks;

		[SerializeField]
		private GameObject panelAdsRevive;

		[SerializeField]
		private GameObject panelChangeScene;

		[SerializeField]
		private LemonGameType lemonGameType;

		public Action replay;

		public Action home;

		private string whereString;

		protected override void Awake()
		{
			base.Awake();
			buttonReplay.onClick.AddListener(ButtonReplay_OnClick);
			buttonHome.onClick.AddListener(ButtonHome_OnClick);
			buttonAdsRevive.onClick.AddListener(ButtonAdsRevive_OnClick);
			buttonNothanks.onClick.AddListener(ButtonNoRevive_OnClick);
		}

		private void ButtonNoRevive_OnClick()
		{
			panelAdsRevive.SetActive(false);
			panelChangeScene.SetActive(true);
		}

		private void ButtonAdsRevive_OnClick()
		{
			// The ad placement uses the SetWhere value when one was given, or else the game type
			// name. Only a successful ad reaches the replay path. Otherwise the popup stays open
			// with the offer still shown.
			AdsManager.Rewarded.Show(whereString ?? lemonGameType.ToString(), "revive").SetOnFinishWork(wt =>
			{
				if (wt.Content.Success)
				{
					ButtonReplay_OnClick();
				}
			});
		}

		protected override void OnWindowOpen(WindowEventData eventData)
		{
			base.OnWindowOpen(eventData);
			StartCoroutine(OpenTimeline());
		}

		private IEnumerator OpenTimeline()
		{
			// Hiding both panels on each open resets state left from a previous showing, such as
			// the change-scene panel after "no thanks".
			panelAdsRevive?.SetActive(value: false);
			panelChangeScene?.SetActive(value: false);
			yield return new WaitForSeconds(0.5f);
			panelAdsRevive?.SetActive(value: true);
		}

		private void ButtonReplay_OnClick()
		{
			// Closing comes before the callback, so the popup is closed before whatever replay or
			// home does next runs.
			window.CloseWindow();
			replay?.Invoke();
		}

		private void ButtonHome_OnClick()
		{
			window.CloseWindow();
			home?.Invoke();
		}

		public void SetWhere(string item)
		{
			whereString = item;
		}
	}
}
