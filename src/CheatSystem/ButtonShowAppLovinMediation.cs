/*
 * Button that opens the AppLovin MAX mediation debugger on click, wired in Awake.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CheatSystem
{
	public class ButtonShowAppLovinMediation : MonoBehaviour
	{
		[SerializeField] private Button button;
		
		private void Awake()
		{
			button.onClick.AddListener(Button_OnClick);
		}

		private void Button_OnClick()
		{
			MaxSdk.ShowMediationDebugger();
		}
	}
}
