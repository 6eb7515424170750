/*
 * Wires the main menu's settings and play buttons to open their popups. On Start it also reopens
 * the player-select popup when the static OpenPopupSelectPlayer flag is set, and hooks a
 * canvas-group animation onto that window's open tweener.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using VelvaLin.WindowSystem;
using VelvaLin.SaveGameSystem;


namespace UI
{
public class MainMenuManager : MonoBehaviour
{
	[SerializeField] private Button buttonSetting;
	[SerializeField] private Button buttonPlay;
	[SerializeField] private GameObject[] animBG;
	public static bool OpenPopupSelectPlayer;


	void Awake()
	{
		this.buttonSetting.onClick.AddListener(ButtonSetting_OnClick);
		this.buttonPlay.onClick.AddListener(ButtonPlay_OnClick);
	}


	// Use this for initialization
	void Start ()
	{
		// The flag is static, so it keeps its value across scene loads. It is cleared right after
		// use so only one Start acts on it.
		if (OpenPopupSelectPlayer) {
			UI.PopupSelectPlayer.Get().Window.easingTweenerOpenWindow.onCompleteAdditionAnimation = () => {
				var canvasGroupPopupSelectPlayer = UI.PopupSelectPlayer.Get().Window.targetOpenWindow.GetComponent<CanvasGroup>();
				var fadeIn = canvasGroupPopupSelectPlayer.gameObject.AddComponent<UI.ComponentAnimateCanvasGroup>();
				var trans = fadeIn.canvasGroup.transform as RectTransform;
				trans.SetBottom(0);
				fadeIn.end = 1;
				fadeIn.duration = 1;
				fadeIn.delay = 5;
				fadeIn.canvasGroup.alpha = 0;
			};
			UI.PopupSelectPlayer.Get().Window.OpenWindow();
			OpenPopupSelectPlayer = false;
		}
	}
	

	private void ButtonSetting_OnClick()
	{
		UI.PopupSetting.Get().Window.OpenWindow();
	}
	
	
	private void ButtonPlay_OnClick()
	{
		UI.PopupSelectPlayer.Get().Window.OpenWindow();
	}
}
}
