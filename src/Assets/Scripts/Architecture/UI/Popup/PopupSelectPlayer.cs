/*
 * Player-select popup with two characters and a back button. Back clears any idle canvas-group
 * animation before closing. Tomato slides this window left and reveals the tomato popup's children
 * from a coroutine. Lemon queues a slide-in of the lemon popup on the close tweener, then closes.
 */
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;
using DG.Tweening;
using System.Collections;

namespace UI
{
public class PopupSelectPlayer : PopupBase
{
	[SerializeField] private Button buttonCharacterTomato;
	[SerializeField] private Button buttonCharacterLemon;
	[SerializeField] private Button buttonBack;
	
	protected override void Awake()
	{
		base.Awake();
		this.buttonBack.onClick.AddListener(ButtonBack_OnClick);
		this.buttonCharacterTomato.onClick.AddListener(ButtonCharacterTomato_OnClick);
		this.buttonCharacterLemon.onClick.AddListener(ButtonCharacterLemon_OnClick);
	}


	public static PopupSelectPlayer Get()
	{
		return WindowManager.Get(nameof(PopupSelectPlayer)) as PopupSelectPlayer;
	}

	
	private void ButtonBack_OnClick()
	{
		var transition = UI.PopupSelectPlayer.Get().Window.targetOpenWindow.GetComponent<ComponentAnimateCanvasGroup>();
		// Only an idle component is reset: its tweens are killed, alpha and bottom offset return
		// to the hidden layout, and it is removed so the next open starts without it.
		if (transition != null && transition.isRunning == false)  {
			DOTween.Kill(transition.gameObject);
			transition.canvasGroup.alpha = 0;
			var trans = transition.canvasGroup.transform as RectTransform;
			trans.SetBottom(trans.GetHeight() * 0.5f);
			GameObject.Destroy(transition);
		}
		this.window.CloseWindow();
	}

	private void ButtonCharacterTomato_OnClick()
	{
		var windowToOpen = UI.PopupSelectTomatoMiniGame.Get().Window;
		var windowCurrent = UI.PopupSelectPlayer.Get().Window;
		var windowBottomToOpen = windowToOpen.targetOpenWindow.transform as RectTransform;
		var windowBottomCurrent = windowCurrent.targetOpenWindow.transform.GetComponent<RectTransform>();
		

		windowToOpen.gameObject.SetActive(true);
		windowBottomToOpen.DOKill();
		windowBottomCurrent.DOKill();
		// The new window starts raised by half the current height, while the current one slides
		// left by twice its width over one second.
		windowBottomToOpen.anchoredPosition = new Vector2(0, windowBottomCurrent.rect.height * 0.5f);
		windowBottomCurrent.DOAnchorPosX(-windowBottomCurrent.rect.width * 2, 1).Play();
		var idx = 0f;
		// idx grows by about 1.667 per step, so the loop runs 11 times, 0.2 s apart. It animates
		// children 0, 1, 3 and so on up to 16, skipping some, so targetCloseWindow needs at least
		// 17 children.
		var intervalNum = 1 / 0.6f;
		
		IEnumerator IE_ShowAnim()
		{
			while (idx < 18 && windowToOpen != null) {
				var index = (int) idx;
				var group = windowToOpen.targetCloseWindow.transform.GetChild(index);
				// Direction x is -1 when index%3 is 0 or 2 and 0.1 when it is 1; for example,
				// child 1 gives (0.1, 0).
				windowToOpen.direction = new Vector2(-(((index % 3) == 0) ? 1 : ((index % 3) == 1 ? -0.1f : 1)), 0);
				var fadeIn = group.gameObject.AddComponent<UI.ComponentAnimateCanvasGroup>();
				var trans = group as RectTransform;
				trans.SetBottom(0);
				fadeIn.end = 1;
				fadeIn.duration = 1;
				fadeIn.delay = 0;
				fadeIn.canvasGroup.alpha = 0;
				idx += intervalNum;
				yield return MonoManager.Instance.YieldInstruction.WaitForSeconds(0.2f);
			}
		}
		
		IE_ShowAnim().StartCoroutine();
	}
	

	
	private void ButtonCharacterLemon_OnClick()
	{
		// Set before CloseWindow so the close tweener carries it. It places the lemon window left
		// of the screen at -(half screen + half width) and eases it to local X 0 in 0.7 s.
		this.window.easingTweenerCloseWindow.onCompleteAdditionAnimation = () => {
			var windowToOpen = UI.PopupSelectLemonsMiniGame.Get().Window;
			windowToOpen.gameObject.SetActive(true);
		
			windowToOpen.targetOpenWindow.GetComponent<RectTransform>().DOKill();
			var trans = windowToOpen.targetOpenWindow.GetComponent<Transform>();
			var rectTrans = trans as RectTransform;
			rectTrans.anchoredPosition = new Vector2(-(Screen.width * 0.5f + rectTrans.GetWidth() * 0.5f), 0);
			trans.DOLocalMoveX(0, 0.7f)
				.SetEase(Ease.OutBack)
				.OnComplete(() => { })
				.Play();
		};
		this.window.CloseWindow();
	}
}
}
