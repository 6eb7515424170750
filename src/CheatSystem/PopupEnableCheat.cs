/*
 * Password popup: the fixed code turns cheats on and persists that through CheatDI, a wrong code
 * turns them off, and the second button opens PopupCheatManager only while cheats are enabled.
 */
using VelvaLin.WindowSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CheatSystem
{
	public class PopupEnableCheat : MonoBehaviour
	{
		[SerializeField] private VelvaLin.WindowSystem.Window window;
		[SerializeField] private TMP_InputField ipfPassword;
		[SerializeField] private Button buttonEnable;
		[SerializeField] private Button buttonOpenPopupCheat;

		private void Awake()
		{
			buttonEnable.onClick.AddListener(ButtonEnableCheat_OnClick);
			buttonOpenPopupCheat.onClick.AddListener(ButtonOpenPopupCheat_OnClick);
		}

		private void OnEnable()
		{
			// Cleared on each enable, so a reopened popup never shows the previous entry.
			ipfPassword.text = "";
		}

		private void ButtonEnableCheat_OnClick()
		{
			bool rightCode = ipfPassword.text.Equals("<CHEAT_PASSWORD>");
			if (rightCode)
			{
				CheatDI.cheatEnabled = rightCode;
				// Publishes the current in-game cheat UI on/off so subscribers react once cheats
				// become enabled.
				CheatDI.onCheatStateChanged.Publish(CheatDI.cheatUiInGame_IsOn);
				
				CheatSave.SaveEnabledCheat(true);
			}
			else
			{
				CheatDI.cheatEnabled = false;
			}
		}

		private void ButtonOpenPopupCheat_OnClick()
		{
			if (CheatDI.cheatEnabled == true)
			{
				WindowManager.OpenWindow<PopupCheatManager>();
			}
		}
	}
}
