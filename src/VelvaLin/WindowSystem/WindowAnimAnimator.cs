/*
 * Drives a window's open and close transitions by scrubbing Animator states by hand instead of
 * letting them play. Awake freezes the Animator, and DoAnimation then calls Play every frame with
 * an interpolated normalized time, so progress follows the given duration and time-scale choice.
 * Open and Close each start an outer runner coroutine that waits on an inner DoAnimation coroutine
 * and then invokes the callback. Either call stops both runner pairs first, and the close callback
 * is also kept in a field so disabling the object mid-close still delivers it.
 */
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

        /// <summary>
        /// Normalized time most recently passed to Play; a mirrored close starts from here, so an
        /// interrupted open reverses from where it stopped.
        /// </summary>
        private float lastNormalized;

    protected void Awake ()
    {
        // With speed zero the Animator never advances on its own, so each Play call pins the state
        // at exactly the requested normalized time.
        animator.speed = 0f;
    }

    protected void OnDisable ()
    {
        StopRunnersOpen();
        StopRunnersClose();
        // The callback is taken and cleared before it is invoked, so a re-entrant disable cannot
        // invoke it again, and a Close started from inside it keeps its newly stored callback.
        var onFinishedClose = currentActionOnFinishedExecuteClose;
        currentActionOnFinishedExecuteClose = null;
        onFinishedClose?.Invoke();
    }

    private void Reset ()
    {
        // Unity calls Reset when the component is added or reset in the editor, filling the
        // reference from this GameObject.
        animator = GetComponent<Animator>();
    }

    private void StopRunnersOpen ()
    {
        if (runnerOpen != null) StopCoroutine(runnerOpen);
        if (animationRunnerOpen != null) StopCoroutine(animationRunnerOpen);
        runnerOpen = null;
        animationRunnerOpen = null;
    }

    private void StopRunnersClose ()
    {
        if (runnerClose != null) StopCoroutine(runnerClose);
        if (animationRunnerClose != null) StopCoroutine(animationRunnerClose);
        runnerClose = null;
        animationRunnerClose = null;
    }

    public override void Open (
        Window window,
        float duration,
        bool ignoreTimeScale,
        Dictionary<object,object> parameters,
        System.Action onFinished)
    {
        currentWindow = window;
        currentParameters = parameters;
        StopRunnersOpen();
        StopRunnersClose();
        // Dropping the stored close callback means an interrupted close never reports completion.
        currentActionOnFinishedExecuteClose = null;
        runnerOpen = StartCoroutine(RunnerOpen(duration, ignoreTimeScale, onFinished));
    }

    public override void OpenImmediate (Window window, Dictionary<object,object> parameters)
    {
        StopRunnersOpen();
        StopRunnersClose();
        lastNormalized = 1f;
        animator.Play(stateNameOpen, 0, lastNormalized);
    }

    public override void Close (
        Window window,
        float duration,
        bool ignoreTimeScale,
        Dictionary<object,object> parameters,
        System.Action onFinished)
    {
        currentWindow = window;
        currentParameters = parameters;
        StopRunnersOpen();
        StopRunnersClose();
        // Stored so OnDisable can still deliver it if the object is disabled before the close
        // runner finishes.
        currentActionOnFinishedExecuteClose = onFinished;
        runnerClose = StartCoroutine(RunnerClose(duration, ignoreTimeScale, onFinished));
    }

    public override void CloseImmediate (Window window, Dictionary<object,object> parameters)
    {
        StopRunnersOpen();
        StopRunnersClose();
        // With mirroring, the closed pose is the open state at time 0; otherwise it is the close
        // state at its end.
        lastNormalized = mirrorOpenToClose ? 0f : 1f;
        animator.Play(mirrorOpenToClose ? stateNameOpen : stateNameClose, 0, lastNormalized);
    }

    /// <summary>Plays the state from 0 (or from where the last play stopped) to endNormalizedTime over the duration.</summary>
    private IEnumerator DoAnimation (
        string stateName,
        float endNormalizedTime,
        float duration,
        bool ignoreTimeScale,
        bool reverseCurrentNormalizedTime)
    {
        // Example: a mirrored close after a full open goes from 1 to 0; with duration 0.5 and 0.25
        // s elapsed, t is 0.5 and the state is played at 0.5.
        float startNormalizedTime = reverseCurrentNormalizedTime ? lastNormalized : 0f;
        float elapsed = 0f;
        while (true)
        {
            // A zero or negative duration sets t to 1 at once, so the end pose is played a single
            // time and the loop ends.
            float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            lastNormalized = Mathf.Lerp(startNormalizedTime, endNormalizedTime, t);
            // Play runs before the t check so that the last frame lands exactly on
            // endNormalizedTime.
            animator.Play(stateName, 0, lastNormalized);
            if (t >= 1f)
                yield break;
            yield return null;
            // Time is added after the yield, so the first frame shows the start pose.
            elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        }
    }

    private IEnumerator RunnerOpen (float duration, bool ignoreTimeScale, System.Action onFinished)
    {
        animationRunnerOpen = StartCoroutine(DoAnimation(stateNameOpen, 1f, duration, ignoreTimeScale, false));
        yield return animationRunnerOpen;
        animationRunnerOpen = null;
        runnerOpen = null;
        onFinished?.Invoke();
    }

    private IEnumerator RunnerClose (float duration, bool ignoreTimeScale, System.Action onFinished)
    {
        animationRunnerClose = mirrorOpenToClose
            ? StartCoroutine(DoAnimation(stateNameOpen, 0f, duration, ignoreTimeScale, true))
            : StartCoroutine(DoAnimation(stateNameClose, 1f, duration, ignoreTimeScale, false));
        yield return animationRunnerClose;
        animationRunnerClose = null;
        runnerClose = null;
        // Cleared before invoking so that if the callback disables this object, OnDisable does not
        // invoke it a second time.
        currentActionOnFinishedExecuteClose = null;
        onFinished?.Invoke();
    }
    }
}
