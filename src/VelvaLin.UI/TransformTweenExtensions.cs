using DG.Tweening;
using UnityEngine;

namespace VelvaLin.UI
{
    public static class TransformTweenExtensions
    {
        /// <summary>Shakes the local position around where it is now (vibrato steps, each turned about 180° ± randomness), fading out and ending back there.</summary>
        public static Tweener DORelativeShake(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 origin = target.localPosition;
            float[] angles = new float[vibrato + 1];
            for (int i = 0; i < angles.Length; i++)
            {
                angles[i] = i * 180f + Random.Range(-randomness, randomness);
            }

            float time = 0f;
            return DOTween.To(() => time, t =>
            {
                time = t;
                int step = Mathf.Min((int)(t * vibrato), vibrato);
                float angle = angles[step] * Mathf.Deg2Rad;
                target.localPosition = origin + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * strength * (1f - t);
            }, 1f, duration).SetEase(Ease.Linear).SetTarget(target);
        }
    }
}
