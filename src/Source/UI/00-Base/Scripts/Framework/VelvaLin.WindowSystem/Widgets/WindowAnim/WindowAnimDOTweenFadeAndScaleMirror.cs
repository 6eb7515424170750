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
        public float minScale = 0.8f, normalScale = 1;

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
