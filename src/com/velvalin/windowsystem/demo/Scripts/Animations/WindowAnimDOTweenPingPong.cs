/*
 * Animates a window's open and close with DOTween: opening fades a CanvasGroup in while scaling
 * content up from zero, closing reverses both, and the immediate variants jump to the end state.
 * Each call first kills the tween in currentTween, so only one sequence drives the window at a
 * time.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
	public class WindowAnimDOTweenPingPong : WindowAnim
	{
		public CanvasGroup canvasGroup;
		public RectTransform content;

		private Tween currentTween;

		private AnimationCurve openCurve;
		private AnimationCurve closeCurve;

		/// <summary>
		/// Unity calls this when the component is added or reset, filling both references from this
		/// GameObject.
		/// </summary>
		private void Reset()
		{
			canvasGroup = GetComponent<CanvasGroup>();
			content = GetComponent<RectTransform>();
		}

		public override void Open(Window window, float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished)
		{
			isWindowFinished = false;
			currentTween?.Kill();

			canvasGroup.alpha = 0f;
			content.localScale = Vector3.zero;

			// Fade and scale are joined, so they run together and the whole sequence lasts half of
			// duration: a duration of 0.6 gives 0.3 seconds, with OutBack briefly overshooting
			// scale 1.
			currentTween = DOTween.Sequence()
				.SetLink(gameObject)
				.SetUpdate(ignoreTimeScale)
				.SetEase(Ease.Linear)
				.Append(canvasGroup.DOFade(1f, duration / 2f))
				.Join(content.DOScale(1f, duration / 2f).SetEase(Ease.OutBack))
				.OnKill(() => currentTween = null)
				.OnComplete(() =>
				{
					isWindowFinished = true;
					ignoreAllPointerEvent = false;
					onFinished?.Invoke();
				});
		}

		public override void OpenImmediate(Window window, Dictionary<object, object> parameters)
		{
			isWindowFinished = true;
			ignoreAllPointerEvent = false;

			currentTween?.Kill();
			canvasGroup.alpha = 1;
			content.localScale = Vector3.one;
		}

		public override void Close(Window window, float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished)
		{
			isWindowFinished = false;
			// Pointer events stay blocked after closing until Open completes or OpenImmediate
			// runs.
			ignoreAllPointerEvent = true;
			currentTween?.Kill();

			currentTween = DOTween.Sequence()
				.SetLink(gameObject)
				.SetUpdate(ignoreTimeScale)
				.SetEase(Ease.Linear)
				.Append(canvasGroup.DOFade(0f, duration / 2f))
				.Join(content.DOScale(0f, duration / 2f).SetEase(Ease.InBack))
				.OnKill(() => currentTween = null)
				.OnComplete(() =>
				{
					isWindowFinished = true;
					onFinished?.Invoke();
				});
		}

		public override void CloseImmediate(Window window, Dictionary<object, object> parameters)
		{
			isWindowFinished = true;
			currentTween?.Kill();
			canvasGroup.alpha = 0f;
		}
	}
}
