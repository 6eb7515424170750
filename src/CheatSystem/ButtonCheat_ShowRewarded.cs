/*
 * Cheat button that asks AdsManager for a rewarded ad on click with onRewarded set to false,
 * logging the click and any failure while ignoring success and close.
 */
using TMPro;
using UnityEngine;
using VelvaLin.AdsSystem;

namespace CheatSystem
{
	public class ButtonCheat_ShowRewarded : ButtonCheatBase
	{
		protected override void Button_OnClick()
		{
			Debug.Log("---Click on ButtonCheat_ShowRewarded---");

			AdsManager.ShowRewarded(
				onRewarded: false,
				onAdvertSuccess: null,
				onAdvertFailure: (wt) => { Debug.Log("---Show Rewarded Failed---"); },
				onAdvertClosed: null);
		}
	}
}
