// Stand-in for DOTween Pro's DOTweenAnimation component (DOTween by Demigiant; not available off Unity).
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DOPlay() => DOTween.ForTarget(gameObject, t => { t.playing = true; t.backwards = false; });
        public void DOPause() => DOTween.ForTarget(gameObject, t => t.playing = false);
        public void DORestart() => DOTween.ForTarget(gameObject, t => t.Restart());
        public void DOPlayBackwards() => DOTween.ForTarget(gameObject, t => { t.playing = true; t.backwards = true; });
    }
}
