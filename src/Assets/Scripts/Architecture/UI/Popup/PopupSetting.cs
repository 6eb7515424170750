/*
 * A settings popup that shows the application version, and that can be fetched from the window
 * manager by its type name.
 */
using UnityEngine;
using TMPro;
using VelvaLin.WindowSystem;
using UI;

namespace UI
{
public class PopupSetting : MonoBehaviour
{
	[SerializeField] private VelvaLin.WindowSystem.Window window;
	[SerializeField] private TextMeshProUGUI textVersion;
	
	
	public Window Window => window;
	
	
	void Start()
	{
		this.textVersion.text = $"Version {Application.version}";
	}
	
	
	public static PopupSetting Get()
	{
		// The as cast gives null when the result of the lookup is not a PopupSetting.
		return WindowManager.Get(nameof(PopupSetting)) as PopupSetting;
	}
}
}
