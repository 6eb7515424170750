// Stand-in for DOTween's DOTween/DOVirtual entry points, enums and delegates (DOTween by Demigiant; not available off Unity).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, OutQuad, OutCubic, InBack, OutBack, OutExpo, OutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { CatmullRom }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float s = 0f;
            return new Tweener(null, duration, () => s = getter(), e => setter(s + (endValue - s) * e));
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            long s = 0;
            return new Tweener(null, duration, () => s = getter(), e => setter((long)Math.Round(s + (endValue - (double)s) * e)));
        }

        /// <summary>
        /// This matches on the target alone and returns nothing, whereas DOTween.Kill also matches
        /// ids and returns the number of tweens it killed.
        /// </summary>
        public static void Kill(object targetOrId) => ForTarget(targetOrId, t => t.Kill());

        public static void CompleteAll()
        {
            int n = tweens.Count;
            for (int i = 0; i < n; i++)
            {
                var t = tweens[i];
                if (t.active && !t.nested && t.loops >= 0) Guard(t, () => t.Complete());
            }
        }

        /// <summary>
        /// This steps every active, playing top-level tween, whatever its update type, while
        /// DOTween's ManualUpdate moves only tweens set to UpdateType.Manual; here nothing else
        /// advances a tween.
        /// </summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            int n = tweens.Count;
            for (int i = 0; i < n; i++)
            {
                var t = tweens[i];
                if (!t.active || t.nested || !t.playing) continue;
                Guard(t, () => t.Step(t.independent ? unscaledDeltaTime : deltaTime));
            }
            tweens.RemoveAll(t => !t.active || t.nested);
        }

        internal static void ForTarget(object target, Action<Tween> action)
        {
            int n = tweens.Count;
            for (int i = 0; i < n; i++)
            {
                var t = tweens[i];
                if (t.active && !t.nested && Same(t.target, target)) action(t);
            }
        }

        static bool Same(object a, object b) =>
            ReferenceEquals(a, b) || (a != null && !(a is UnityEngine.Object) && a.Equals(b));

        static void Guard(Tween t, Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                t.active = false;
                Debug.LogWarning("DOTween: an error inside a tween was taken care of, tween killed: " + e);
            }
        }
    }

    public static class DOVirtual
    {
        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType, float overshoot) =>
            from + (to - from) * EaseMath.Evaluate(easeType, lifetimePercentage, overshoot);
    }

    internal static class EaseMath
    {
        internal const float DefaultOvershoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t, float s)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.OutCubic: { float u = 1f - t; return 1f - u * u * u; }
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
                case Ease.OutBounce: return Bounce(t);
                default: return t;
            }
        }

        static float Bounce(float t)
        {
            const float k = 7.5625f, d = 2.75f;
            if (t < 1f / d) return k * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
            t -= 2.625f / d;
            return k * t * t + 0.984375f;
        }
    }
}
