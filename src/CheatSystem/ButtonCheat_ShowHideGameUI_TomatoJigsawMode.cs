/*
 * Cheat button that sets its label to "Jigsaw Mode" whenever it is enabled, and on each click
 * flips the mode's game UI visibility through the CheatUiInGame singleton.
 */
using TMPro;
using UnityEngine;

namespace CheatSystem
{
	public class ButtonCheat_ShowHideGameUI_TomatoJigsawMode : ButtonCheatBase
	{
		[SerializeField] private TextMeshProUGUI textButton;
		
		private void OnEnable()
		{
			UpdateTextButton();
		}

		private void UpdateTextButton()
		{
			textButton.text = "Jigsaw Mode";
		}

		protected override void Button_OnClick()
		{
			Debug.Log($"---Click on ButtonCheat_ShowHideGameUI_TomatoJigsawMode---");

			// Instance is assigned in CheatUiInGame.Awake.
			CheatUiInGame.Instance.SetGameUIVisible(!CheatUiInGame.Instance.IsVisible);
		}
	}
}
