// Stand-in for UnityEngine coroutines and yield instructions (Unity engine; not available off Unity).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double until;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.unscaledExact + time; }
        public override bool keepWaiting => Time.unscaledExact < until - 1e-6;
        public override void Reset() => until = Time.unscaledExact + waitTime;
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; progress = 1f; completed?.Invoke(this); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> ready;
        internal bool done, endOfFrame;
        int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner; root = routine; methodName = routine.GetType().Name.Split('>')[0].TrimStart('<');
            stack.Push(routine);
        }
        internal bool Ready() => frame != Time.frameCount || endOfFrame ? ready == null || ready() : false;
        internal void Stop() { done = true; owner?.coroutines.Remove(this); }

        internal void Resume()
        {
            ready = null; endOfFrame = false;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, owner); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                frame = Time.frameCount;
                switch (top.Current)
                {
                    case WaitForSeconds w: { double until = Time.timeExact + w.seconds; ready = () => Time.timeExact >= until - 1e-6; return; }
                    case WaitForEndOfFrame: endOfFrame = true; return;
                    case CustomYieldInstruction c: ready = () => !c.keepWaiting; return;
                    case IEnumerator e: stack.Push(e); continue;
                    case Coroutine co: ready = () => co.done; return;
                    case AsyncOperation op: ready = () => op.isDone; return;
                    // WaitForFixedUpdate has no case of its own, so like null or any other value
                    // it waits one frame and resumes in the pass after Update, whereas Unity
                    // resumes it after the next FixedUpdate.
                    default: return;
                }
            }
        }
    }
}
