namespace VelvaLin.WindowSystem
{
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class WindowAnimDOTweenFade : WindowAnim
    {
        public CanvasGroup canvasGroup;

        Tween currentTween;

    private void Reset () {}

    public override void Open (
        Window window,
        float duration,
        bool ignoreTimeScale,
        Dictionary<object,object> parameters,
        System.Action onFinished)
    { }

    public override void OpenImmediate (Window window, Dictionary<object,object> parameters) {}

    public override void Close (
        Window window,
        float duration,
        bool ignoreTimeScale,
        Dictionary<object,object> parameters,
        System.Action onFinished)
    { }

    public override void CloseImmediate (Window window, Dictionary<object,object> parameters) {}
    }
}
