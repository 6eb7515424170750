using System;
using System.Collections;
using Cysharp.Threading.Tasks;
using Firebase.Analytics;
using Game;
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

		protected override void Awake()
		{
		}

		private void ButtonNoThanks_OnCLick()
		{
		}

		private void Update()
		{
		}

		protected override void OnWindowOpen(WindowEventData eventData)
		{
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
		}

		private void ButtonHome_OnClick()
		{
		}

		private void ButtonMultiRewardByAds_OnClick()
		{
		}

		public void SetWhere(string item)
		{
		}
	}
}
