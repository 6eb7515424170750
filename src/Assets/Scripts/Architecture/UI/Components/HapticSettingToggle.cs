/*
 * Keeps a toggle in step with the haptic setting. It loads the setting into the toggle on enable
 * and saves the user's changes back. A flag stops the toggle's own assignments from being saved.
 */
using UnityEngine;
using VelvaLin.WindowSystem;

namespace UI
{
public class HapticSettingToggle : MonoBehaviour
{
	[SerializeField] private ToggleBeautiful toggle;
	private bool stopSaveSetting;
	
	
	void Awake()
	{
		this.toggle.OnValueChanged = this.ToggleOnValueChanged;
	}


	private void OnEnable()
	{
		// Raise the flag so that setting Value here is not written straight back to the setting.
		this.stopSaveSetting = true;
		this.toggle.Value = DataSystem.Setting.SettingDI.Haptic;
		this.stopSaveSetting = false;
	}


	private void ToggleOnValueChanged(bool isOn)
	{
		if (!stopSaveSetting)
		{
			DataSystem.Setting.SettingDI.Haptic = isOn;
			// Ignores further changes until the callback passed to MonoManager.Invoke clears the
			// flag.
			this.stopSaveSetting = true;
			MonoManager.Invoke(() => {
				this.stopSaveSetting = false;
			});
		}
	}
}
}
