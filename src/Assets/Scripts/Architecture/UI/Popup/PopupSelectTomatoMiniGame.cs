/*
 * Popup listing three tomato mini-games, where each button loads its scene with a loading screen
 * through SceneManagement. On close, the window's content slides off to the right before the popup
 * object is deactivated. Get looks up the instance in WindowManager by class name.
 */
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;
using DG.Tweening;

namespace UI
{
public class PopupSelectTomatoMiniGame : PopupBase
{
	[SerializeField] private Button buttonTomatoFeeding;
	[SerializeField] private Button buttonTomatoCrazy;
	[SerializeField] private Button buttonTomatoJigsaw;


	protected override void Awake()
	{
		base.Awake();
		this.buttonTomatoFeeding.onClick.AddListener(ButtonTomatoFeeding_OnClick);
		this.buttonTomatoCrazy.onClick.AddListener(ButtonTomatoCrazy_OnClick);
		this.buttonTomatoJigsaw.onClick.AddListener(ButtonTomatoJigsaw_OnClick);
	}

	public static PopupSelectTomatoMiniGame Get()
	{
		return WindowManager.Get(nameof(PopupSelectTomatoMiniGame)) as PopupSelectTomatoMiniGame;
	}
	
	
	
	private void ButtonTomatoFeeding_OnClick()
	{
		SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.TomatoFeeding);
	}

	
	private void ButtonTomatoCrazy_OnClick()
	{
		SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.TomatoCrazy);
	}
	
	
	private void ButtonTomatoJigsaw_OnClick()
	{
		SceneManagement.LoadSceneAndLoadingScreen(ConstantKey.SCENE.TomatoJigsaw);
	}

	protected override void OnWindowClose(VelvaLin.WindowSystem.WindowEventData eventData)
	{
		base.OnWindowClose(eventData);
		
		var windowTrans = (this.window.targetOpenWindow as RectTransform);
		// Target X is half the window width plus half the screen width; for example, 600 and 1080
		// give 840, just past the right edge for a center-anchored window. The object is
		// deactivated only after the slide, using the close tweener's duration.
		windowTrans.DOAnchorPosX(windowTrans.GetWidth() * 0.5f + Screen.width * 0.5f, this.window.easingTweenerCloseWindow.duration)
			.OnComplete(() => {
				gameObject.SetActive(false);
			})
			.Play();
	}
}
}
