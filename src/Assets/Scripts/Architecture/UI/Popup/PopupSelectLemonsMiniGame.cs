/*
 * Popup listing three lemon mini-games, where each button loads its scene with a loading screen
 * through SceneManagement. On close, the window's content slides off to the right before the popup
 * object is deactivated. Get looks up the instance in WindowManager by class name.
 */
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;
using DG.Tweening;

namespace UI
{
public class PopupSelectLemonsMiniGame : PopupBase
{
	[SerializeField] private Button buttonLemonIQ;
	[SerializeField] private Button buttonLemonTrap;
	[SerializeField] private Button buttonLemonInvaders;


	protected override void Awake()
	{
		base.Awake();
		this.buttonLemonIQ.onClick.AddListener(ButtonLemonIQ_OnClick);
		this.buttonLemonTrap.onClick.AddListener(ButtonLemonTrap_OnClick);
		this.buttonLemonInvaders.onClick.AddListener(ButtonLemonInvaders_OnClick);
	}

	public static PopupSelectLemonsMiniGame Get()
	{
		return WindowManager.Get(nameof(PopupSelectLemonsMiniGame)) as PopupSelectLemonsMiniGame;
	}
	
	
	
	private void ButtonLemonIQ_OnClick()
	{
		SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.LemonIQTest);
	}

	
	private void ButtonLemonTrap_OnClick()
	{
		SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.LemonTrap);
	}
	
	
	private void ButtonLemonInvaders_OnClick()
	{
		SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.LemonInvaders);
	}


	protected override void OnWindowClose(VelvaLin.WindowSystem.WindowEventData eventData)
	{
		base.OnWindowClose(eventData);
		
		var windowTrans = (this.window.targetOpenWindow as RectTransform);
		// Target X is half the window width plus half the screen width; for example, 600 and 1080
		// give 840, which puts a center-anchored window just past the right edge. The duration
		// matches the close tweener.
		windowTrans.DOAnchorPosX(windowTrans.GetWidth() * 0.5f + Screen.width * 0.5f, this.window.easingTweenerCloseWindow.duration)
			.OnComplete(() => {
				gameObject.SetActive(false);
			})
			.Play();
	}
}
}
