/*
 * Fades a GameObject's CanvasGroup once. Awake finds a CanvasGroup or adds one, and Start builds a
 * DOTween sequence: wait delay seconds, set isRunning, fade alpha to end over duration, then clear
 * isRunning and remove this component. Start reads the fields only once, so they must be set
 * before the first frame.
 */
using DG.Tweening;
using UnityEngine;

namespace UI
{
    /// <summary>Added at run time: after its delay, fades its CanvasGroup's alpha to end over its duration, then removes itself.</summary>
    public class ComponentAnimateCanvasGroup : MonoBehaviour
    {
        public float end;
        public float duration;
        public float delay;
        public CanvasGroup canvasGroup;
        public bool isRunning;

        private void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
        }

        private void Start()
        {
            // SetTarget(gameObject) ties the sequence to the GameObject, so killing DOTween tweens
            // on that object also stops this fade.
            DOTween.Sequence()
                .AppendInterval(delay)
                .AppendCallback(() => isRunning = true)
                .Append(canvasGroup.DOFade(end, duration))
                .AppendCallback(() =>
                {
                    isRunning = false;
                    // Destroy(this) removes only this component; the GameObject and its
                    // CanvasGroup stay, at alpha end.
                    Destroy(this);
                })
                .SetTarget(gameObject);
        }
    }
}
