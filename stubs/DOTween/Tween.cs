// Stand-in for DOTween's Tween, Tweener, Sequence and chained settings (DOTween by Demigiant; not available off Unity).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// No update loop runs here: a new tween joins DOTween.tweens and moves only when
    /// DOTween.ManualUpdate is called, not on each frame as in DOTween.
    /// </summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal TweenCallback onUpdate, onKill;
        internal object target;
        internal GameObject link;
        internal float duration, time;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal AnimationCurve curve;
        internal bool independent, autoKill = true, active = true, playing = true, started, completed, nested, backwards;

        internal Tween(object target, float duration, Ease ease)
        {
            this.target = target;
            this.duration = duration;
            this.ease = ease;
            DOTween.tweens.Add(this);
        }

        internal float FullDuration => duration * Math.Max(loops, 1);

        internal bool Gone => IsDestroyed(target) || (link is not null && link == null);

        static bool IsDestroyed(object o) =>
            o is UnityEngine.Object u && (u == null || (u is Component c && c.gameObject == null));

        internal abstract void Startup();
        internal abstract void Apply(float frac, int loop);
        internal virtual void KillNested() { }

        internal float Eased(float frac) => curve != null ? curve.Evaluate(frac) : EaseMath.Evaluate(ease, frac, EaseMath.DefaultOvershoot);

        internal void Goto(float t)
        {
            if (!active) return;
            if (Gone) { active = false; KillNested(); return; }
            if (!started) { started = true; Startup(); }
            int n = Math.Max(loops, 1), idx;
            float frac;
            bool end = loops >= 0 && t >= duration * n;
            if (end || duration <= 0f) { idx = loops < 0 ? 0 : n - 1; frac = 1f; }
            else { idx = (int)(t / duration); frac = (t - idx * duration) / duration; }
            if (loopType == LoopType.Yoyo && (idx & 1) == 1) frac = 1f - frac;
            time = t;
            Apply(frac, idx);
            if (!active) return;
            onUpdate?.Invoke();
            if (end && active && !completed) { completed = true; onComplete?.Invoke(); }
        }

        internal void Step(float dt)
        {
            if (backwards)
            {
                float b = Math.Max(0f, (loops < 0 ? time : Math.Min(time, FullDuration)) - dt);
                Goto(b);
                if (b <= 0f) { playing = false; completed = false; }
                return;
            }
            float t = time + dt;
            if (loops >= 0) t = Math.Min(t, FullDuration);
            else if (duration > 0f && t > 2f * duration) t -= 2f * duration * MathF.Floor(t / (2f * duration));
            Goto(t);
            if (active && completed) { if (autoKill) Kill(); else playing = false; }
        }

        internal void Complete()
        {
            Goto(FullDuration);
            if (active && completed) { if (autoKill) Kill(); else playing = false; }
        }

        internal void Restart()
        {
            time = 0f;
            completed = backwards = false;
            playing = true;
            if (started) Goto(0f);
        }

        /// <summary>
        /// There is no complete argument here, unlike DOTween's Kill(bool complete), so a tween
        /// cannot be sent to its end as it is killed.
        /// </summary>
        public void Kill()
        {
            if (!active) return;
            active = playing = false;
            KillNested();
            onKill?.Invoke();
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> setter;

        internal Tweener(object target, float duration, Action startup, Action<float> setter) : base(target, duration, Ease.OutQuad)
        {
            this.startup = startup;
            this.setter = setter;
        }

        internal override void Startup() => startup?.Invoke();
        internal override void Apply(float frac, int loop) => setter(Eased(frac));
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback callback)> callbacks = new List<(float, TweenCallback)>();
        float lastAt, prev = -1f;
        int lastLoop;

        internal Sequence() : base(null, 0f, Ease.Linear) { }

        static float Length(Tween t) => t.loops < 0 ? t.duration : t.FullDuration;

        Sequence Insert(float at, Tween t)
        {
            t.nested = true;
            items.Add((at, t));
            lastAt = at;
            duration = Math.Max(duration, at + Length(t));
            return this;
        }

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(lastAt, t);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { callbacks.Add((duration, callback)); return this; }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            callbacks.Add((atPosition, callback));
            duration = Math.Max(duration, atPosition);
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float frac, int loop)
        {
            if (loop != lastLoop)
            {
                lastLoop = loop;
                prev = -1f;
                foreach (var i in items) i.tween.completed = false;
            }
            float st = Eased(frac) * duration;
            for (int i = 0; i < items.Count; i++)
            {
                var (at, tw) = items[i];
                if (!tw.active) continue;
                if (st >= at) tw.Goto(Math.Min(st - at, Length(tw)));
                else if (tw.started) tw.Goto(0f);
                if (!active) return;
            }
            for (int i = 0; i < callbacks.Count; i++)
            {
                var (at, cb) = callbacks[i];
                if (at > prev && at <= st) { cb?.Invoke(); if (!active) return; }
            }
            prev = st;
        }

        internal override void KillNested()
        {
            foreach (var i in items) { i.tween.active = false; i.tween.KillNested(); }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.curve = animCurve; return t; }
        /// <summary>
        /// Only the form with a loop type exists here, while DOTween also has SetLoops(int), which
        /// uses Restart.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetAutoKill<T>(this T t) where T : Tween { t.autoKill = true; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween { t.link = gameObject; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; t.backwards = false; return t; }
    }
}
