/*
 * Animates a window open with a DOTween sequence that fades a CanvasGroup in while its
 * RectTransform overshoots and then settles in scale, and closes it by fading out while shrinking.
 * Each Open or Close kills any running sequence held in currentTween before starting a new one, so
 * only one plays at a time, and the immediate variants jump straight to the end state. Each path
 * sets an audio level and the inherited isWindowFinished flag, and onFinished runs only when a
 * sequence completes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
	public class WindowAnimDOTweenFadeAndScaleUp : WindowAnim
	{
		public CanvasGroup canvasGroup;
		public RectTransform content;

		//Scale
		public float minScale = 0.5f;
		public float normalScale = 1f;
		public float maxScale = 1.3f;

		/// <summary>
		/// OnKill sets this back to null, so a sequence that has ended is not killed again.
		/// </summary>
		private Tween currentTween;

		private void Reset()
		{
			canvasGroup = GetComponent<CanvasGroup>();
			content = GetComponent<RectTransform>();
		}

		public override void Open(Window window, float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished)
		{
			isWindowFinished = false;
			currentTween?.Kill();
			// With WindowOverlayAlpha at 0.6 the level passed is 0.4; closing sets it back to 1.
			AudioHelper.SetLevelAudio(1 - LibWindow.WindowOverlayAlpha);

			canvasGroup.alpha = 0f;
			content.localScale = new Vector3(minScale, minScale, 1);

			Debug.Log("kkmm1");
			// For duration 1, the fade runs from 0 to 0.5s and the overshoot to maxScale runs
			// alongside it from 0 to 0.33s. The settle to normalScale is appended at 0.5 to 0.75s,
			// so the whole open takes three quarters of duration.
			currentTween = DOTween.Sequence()
				.SetLink(gameObject)
				.SetUpdate(ignoreTimeScale)
				.SetEase(Ease.Linear)
				.Append(canvasGroup.DOFade(1f, duration / 2f))
				.Join(content.DOScale(maxScale, duration / 3f).SetEase(Ease.OutCubic))
				.Append(content.DOScale(normalScale, duration / 4f).SetEase(Ease.OutCubic))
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
			AudioHelper.SetLevelAudio(1 - LibWindow.WindowOverlayAlpha);
			ignoreAllPointerEvent = false;

			currentTween?.Kill();
			canvasGroup.alpha = 1;
			content.localScale = new Vector3(normalScale, normalScale, 1);
		}

		public override void Close(Window window, float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished)
		{
			isWindowFinished = false;
			ignoreAllPointerEvent = true;
			currentTween?.Kill();
			AudioHelper.SetLevelAudio(1);

			Debug.Log("kkmm2");
			// The fade takes duration/2 and the shrink takes duration/5 in parallel, so the close
			// lasts duration/2.
			currentTween = DOTween.Sequence()
				.SetLink(gameObject)
				.SetUpdate(ignoreTimeScale)
				.SetEase(Ease.Linear)
				.Append(canvasGroup.DOFade(0f, duration / 2f))
				.Join(content.DOScale(minScale, duration / 5f).SetEase(Ease.Linear))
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
			AudioHelper.SetLevelAudio(1);
		}

		private void ResetBeforeOpenWhenViewClosed()
		{
			canvasGroup.alpha = 0f;
			content.localScale = new Vector3(minScale, minScale, 1);
		}

		private void ResetBeforeCloseWhenViewOpened()
		{
			canvasGroup.alpha = 1f;
			
		}
	}
}
