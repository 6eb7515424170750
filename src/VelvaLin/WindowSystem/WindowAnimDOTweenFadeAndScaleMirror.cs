/*
 * Opens and closes a window by fading a CanvasGroup and scaling a content RectTransform together
 * in one DOTween Sequence. Open starts from alpha 0 and minScale and ends at alpha 1 and
 * normalScale, while Close runs back toward the closed pose from whatever values are current. Each
 * call kills the previous sequence first, so only one runs at a time and a cancelled one never
 * invokes its callback.
 */
namespace VelvaLin.WindowSystem
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class WindowAnimDOTweenFadeAndScaleMirror : WindowAnim
    {
        public CanvasGroup canvasGroup;
        public RectTransform content;
        /// <summary>
        /// Only x and y use these values and z is always 1; for example, minScale 0.8 gives a
        /// starting scale of (0.8, 0.8, 1).
        /// </summary>
        public float minScale = 0.8f, normalScale = 1;

        Tween currentTween;

    private void Reset ()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        content = GetComponent<RectTransform>();
    }

    public override void Open (
        Window window,
        float duration,
        bool ignoreTimeScale,
        Dictionary<object,object> parameters,
        System.Action onFinished)
    {
        currentTween?.Kill();
        canvasGroup.alpha = 0f;
        content.localScale = new Vector3(minScale, minScale, 1f);
        currentTween = DOTween.Sequence()
            .SetLink(gameObject)
            .SetUpdate(ignoreTimeScale)
            .Append(canvasGroup.DOFade(1f, duration))
            .Join(content.DOScale(new Vector3(normalScale, normalScale, 1f), duration).SetEase(Ease.Linear))
            .OnKill(() => currentTween = null)
            .OnComplete(() => onFinished?.Invoke());
    }

    public override void OpenImmediate (Window window, Dictionary<object,object> parameters)
    {
        currentTween?.Kill();
        canvasGroup.alpha = 1f;
        content.localScale = new Vector3(normalScale, normalScale, 1f);
    }

    public override void Close (
        Window window,
        float duration,
        bool ignoreTimeScale,
        Dictionary<object,object> parameters,
        System.Action onFinished)
    {
        currentTween?.Kill();
        // No starting values are set, so a close that interrupts an open shrinks and fades from
        // the current pose.
        currentTween = DOTween.Sequence()
            .SetLink(gameObject)
            .SetUpdate(ignoreTimeScale)
            .Append(canvasGroup.DOFade(0f, duration))
            .Join(content.DOScale(new Vector3(minScale, minScale, 1f), duration).SetEase(Ease.Linear))
            .OnKill(() => currentTween = null)
            .OnComplete(() => onFinished?.Invoke());
    }

    public override void CloseImmediate (Window window, Dictionary<object,object> parameters)
    {
        currentTween?.Kill();
        canvasGroup.alpha = 0f;
        // This matches the pose Open starts from, so a following Open begins without a visible
        // jump.
        content.localScale = new Vector3(minScale, minScale, 1f);
    }
    }
}
