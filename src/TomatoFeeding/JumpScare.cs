using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TomatoFeeding
{
    /// <summary>The screen cover of the end of a level: a background that fades in (black on a loss, white on a win) and out, and a quick flash.</summary>
    public class JumpScare : MonoBehaviour
    {
        public Image fadeBg;

        [SerializeField] private CanvasGroup fadeGroup;
        [SerializeField] private CanvasGroup blinkGroup;
        [SerializeField] private float fadeDuration = 0.5f;

        public Transform BgTransform => fadeBg.transform;

        /// <summary>The cover is fully shown.</summary>
        public bool IsBlack => fadeGroup.gameObject.activeSelf && fadeGroup.alpha >= 1f;

        public WaitToken FadeInAsync(Color? color = null)
        {
            fadeBg.color = color ?? Color.black;
            fadeGroup.gameObject.SetActive(true);
            fadeGroup.alpha = 0f;
            return Fade(fadeGroup, 1f, fadeDuration);
        }

        public WaitToken FadeOutAsync(float duration)
        {
            var token = Fade(fadeGroup, 0f, duration);
            token.RunOnComplete(_ => fadeGroup.gameObject.SetActive(false));
            return token;
        }

        /// <summary>A flash: shown over the first duration, gone over the second.</summary>
        public WaitToken BlinkAsync(float inDuration, float outDuration)
        {
            var token = new WaitToken();
            blinkGroup.gameObject.SetActive(true);
            blinkGroup.alpha = 0f;
            DOTween.Sequence()
                .Append(blinkGroup.DOFade(1f, inDuration))
                .Append(blinkGroup.DOFade(0f, outDuration))
                .OnComplete(() =>
                {
                    blinkGroup.gameObject.SetActive(false);
                    token.Complete();
                });
            return token;
        }

        private WaitToken Fade(CanvasGroup group, float alpha, float duration)
        {
            var token = new WaitToken();
            group.DOKill();
            group.DOFade(alpha, duration).OnComplete(token.Complete);
            return token;
        }
    }
}
