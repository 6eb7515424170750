namespace VelvaLin.WindowSystem
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Serialization;
    using UnityEngine.UI;

    public class WindowAnimAnimator : WindowAnim
    {
        public Animator animator;

        public string stateNameOpen;
        [Tooltip("Nếu mirrorOpenToClose = true, khi close sẽ reverse nomalizedTime của openState để đạt hiệu ứng 'đảo ngược'")]
        public bool mirrorOpenToClose;
        [Tooltip("Sử dụng khi mirrorOpenToClose = false, Sử dụng khi mirrorOpenToClose = false")]
        public string stateNameClose;

        private Coroutine runnerOpen;
        private Coroutine animationRunnerOpen;
        private Coroutine runnerClose;
        private Coroutine animationRunnerClose;

        private System.Action currentActionOnFinishedExecuteClose;

        private Dictionary<object, object> currentParameters;
        private Window currentWindow;

        private float lastNormalized;

    protected void Awake () {}

    protected void OnDisable () {}

    private void Reset () {}

    private void StopRunnersOpen () {}

    private void StopRunnersClose () {}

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

    private IEnumerator DoAnimation (
        string stateName,
        float endNormalizedTime,
        float duration,
        bool ignoreTimeScale,
        bool reverseCurrentNormalizedTime)
    { return null; }

    private IEnumerator RunnerOpen (float duration, bool ignoreTimeScale, System.Action onFinished) { return null; }

    private IEnumerator RunnerClose (float duration, bool ignoreTimeScale, System.Action onFinished) { return null; }
    }
}
