/*
 * Cheat button that asks AdsManager for an interstitial ad on click, logging the click and any
 * failure while ignoring success and close.
 */
using TMPro;
using UnityEngine;
using VelvaLin.AdsSystem;

namespace CheatSystem
{
	public class ButtonCheat_ShowInter : ButtonCheatBase
	{
		protected override void Button_OnClick()
		{
			Debug.Log("---Click on ButtonCheat_ShowInter---");

			AdsManager.ShowInterstitial(
				onAdvertSuccess: null,
				onAdvertFailure: (wt) => { Debug.Log("---Show Inter Failed---"); },
				onAdvertClosed: null);
		}
	}
}
