/*
 * Hidden entry to the cheat password popup: six clicks on a button, each within 3 seconds of the
 * previous one, or pressing F2, opens PopupEnableCheat through WindowManager.
 */
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;

namespace CheatSystem
{
	public class ButtonOpenEnableCheat : MonoBehaviour
	{
		[SerializeField] private Button buttonEnableCheat;
		private int clickedButtonEnableCheat;
		private float lastTimeClick;

		private void Awake()
		{
			buttonEnableCheat.onClick.AddListener(ButtonEnableCheat_OnClick);
		}

		private void ButtonEnableCheat_OnClick()
		{
			// A gap over 3 seconds restarts the count, so clicks at 0, 1, 2, 3, 4 and 5 s open the
			// popup, but a 4 s pause starts over.
			if (Time.time - lastTimeClick > 3.0f)
				clickedButtonEnableCheat = 0;
		
			// The count stops at 6, so more quick clicks never reopen the popup until a pause
			// resets it.
			if (clickedButtonEnableCheat < 6)
			{
				clickedButtonEnableCheat++;

				if (clickedButtonEnableCheat == 6)
				{
					WindowManager.OpenWindow<PopupEnableCheat>();
				}
			}
		
			lastTimeClick = Time.time;
		}

		private void Update()
		{
			bool activePopupEnableCheat = WindowManager.IsOpen<PopupEnableCheat>();
			if (Input.GetKeyDown(KeyCode.F2) && activePopupEnableCheat == false)
			{
				WindowManager.OpenWindow<PopupEnableCheat>();
			}
		}
	}
}
