/*
 * Opens and closes a window by fading a CanvasGroup's alpha with DOTween, keeping at most one
 * tween in currentTween. Each method kills the running tween first, so a new call cancels the old
 * one without firing its completion callback.
 */
namespace VelvaLin.WindowSystem
{
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class WindowAnimDOTweenFade : WindowAnim
    {
        public CanvasGroup canvasGroup;

        /// <summary>
        /// Nulled by the tween's OnKill handler when the tween is killed.
        /// </summary>
        Tween currentTween;

    private void Reset ()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public override void Open (
        Window window,
        float duration,
        bool ignoreTimeScale,
        Dictionary<object,object> parameters,
        System.Action onFinished)
    {
        // The kill must come before the new assignment, because the old tween's OnKill handler
        // nulls this field.
        currentTween?.Kill();
        canvasGroup.alpha = 0f;
        currentTween = canvasGroup.DOFade(1f, duration)
            .SetLink(gameObject)
            .SetUpdate(ignoreTimeScale)
            .OnKill(() => currentTween = null)
            .OnComplete(() => onFinished?.Invoke());
    }

    public override void OpenImmediate (Window window, Dictionary<object,object> parameters)
    {
        currentTween?.Kill();
        canvasGroup.alpha = 1f;
    }

    public override void Close (
        Window window,
        float duration,
        bool ignoreTimeScale,
        Dictionary<object,object> parameters,
        System.Action onFinished)
    {
        currentTween?.Kill();
        // Unlike Open, alpha is not reset first, so a close that interrupts an open fades down
        // from the current alpha over the full duration.
        currentTween = canvasGroup.DOFade(0f, duration)
            .SetLink(gameObject)
            .SetUpdate(ignoreTimeScale)
            .OnKill(() => currentTween = null)
            .OnComplete(() => onFinished?.Invoke());
    }

    public override void CloseImmediate (Window window, Dictionary<object,object> parameters)
    {
        currentTween?.Kill();
        canvasGroup.alpha = 0f;
    }
    }
}
