// Stand-in for DOTween's shortcut extension methods on Unity components and TextMeshPro (DOTween by Demigiant; not available off Unity).
using System;
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make<T>(object target, float duration, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp)
        {
            T start = default;
            return new Tweener(target, duration, () => start = get(), e => set(lerp(start, end, e)));
        }

        static float LerpF(float a, float b, float t) => a + (b - a) * t;
        static Color LerpC(Color a, Color b, float t) => new Color(LerpF(a.r, b.r, t), LerpF(a.g, b.g, t), LerpF(a.b, b.b, t), LerpF(a.a, b.a, t));

        /// <summary>
        /// This stub returns nothing and has no complete flag, whereas DOTween's DOKill returns the
        /// number of tweens it killed and can complete them first.
        /// </summary>
        public static void DOKill(this Component target) => DOTween.Kill(target);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Make(target, duration, () => target.localScale, v => target.localScale = v, endValue, Vector3.LerpUnclamped);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Make(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, Vector3.LerpUnclamped);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            Make(target, duration, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, LerpF);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) =>
            Make(target, duration, () => target.anchoredPosition.x, x => { var p = target.anchoredPosition; p.x = x; target.anchoredPosition = p; }, endValue, LerpF);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Make(target, duration, () => target.alpha, a => target.alpha = a, endValue, LerpF);

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            Make(target, duration, () => target.color, c => target.color = c, endValue, LerpC);

        public static Tweener DOColor(this TMP_Text target, Color endValue, float duration) =>
            Make(target, duration, () => target.color, c => target.color = c, endValue, LerpC);

        public static Tweener DOFade(this TMP_Text target, float endValue, float duration) =>
            Make(target, duration, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, LerpF);

        /// <summary>
        /// This stub ignores pathType and always follows a Catmull-Rom curve that starts at the
        /// current local position, whereas DOTween draws straight segments for PathType.Linear.
        /// </summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            Vector3[] pts = null;
            float[] cum = null;
            return new Tweener(target, duration, () =>
            {
                pts = new Vector3[path.Length + 1];
                pts[0] = target.localPosition;
                Array.Copy(path, 0, pts, 1, path.Length);
                cum = new float[pts.Length];
                for (int i = 1; i < pts.Length; i++) cum[i] = cum[i - 1] + (pts[i] - pts[i - 1]).magnitude;
            }, e => target.localPosition = PathPoint(pts, cum, e));
        }

        static Vector3 PathPoint(Vector3[] p, float[] cum, float e)
        {
            int last = p.Length - 1;
            float total = cum[last];
            if (last == 0 || total <= 0f) return p[last];
            float d = e * total;
            int s = 1;
            while (s < last && (cum[s] < d || cum[s] - cum[s - 1] <= 0f)) s++;
            float len = cum[s] - cum[s - 1];
            float u = len > 0f ? (d - cum[s - 1]) / len : 1f;
            Vector3 p0 = p[Math.Max(s - 2, 0)], p1 = p[s - 1], p2 = p[s], p3 = p[Math.Min(s + 1, last)];
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }

        public static Tweener DODynamicLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion start = default;
            return new Tweener(target, duration, () => start = target.rotation, e =>
            {
                Vector3 dir = towards - target.position;
                if (dir.sqrMagnitude > 1e-10f) target.rotation = Slerp(start, LookRotation(dir), e);
            });
        }

        static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized, r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.sqrMagnitude < 1e-10f) return Quaternion.FromToRotation(Vector3.forward, f);
            Vector3 u = Vector3.Cross(f, r);
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float tr = m00 + m11 + m22, s;
            if (tr > 0f) { s = MathF.Sqrt(tr + 1f) * 2f; return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
            if (m00 > m11 && m00 > m22) { s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f; return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
            if (m11 > m22) { s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f; return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
            s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
        }

        static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0f) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            float wa = 1f - t, wb = t;
            if (dot < 0.9995f)
            {
                float th = MathF.Acos(dot), sn = MathF.Sin(th);
                wa = MathF.Sin((1f - t) * th) / sn;
                wb = MathF.Sin(t * th) / sn;
            }
            var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
            float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return m > 0f ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : b;
        }
    }
}
