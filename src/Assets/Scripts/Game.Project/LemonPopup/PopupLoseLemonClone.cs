using System;
using System.Collections;
using Cysharp.Threading.Tasks;
using Firebase.Analytics;
using Game;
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
		}

		private void ButtonNoRevive_OnClick()
		{
		}

		private void ButtonAdsRevive_OnClick()
		{
		}

		protected override void OnWindowOpen(WindowEventData eventData)
		{
		}

		private IEnumerator OpenTimeline()
		{
			panelAdsRevive?.SetActive(value: false);
			panelChangeScene?.SetActive(value: false);
			yield return new WaitForSeconds(0.5f);
			panelAdsRevive?.SetActive(value: true);
		}

		private void ButtonReplay_OnClick()
		{
		}

		private void ButtonHome_OnClick()
		{
		}

		public void SetWhere(string item)
		{
		}
	}
}
