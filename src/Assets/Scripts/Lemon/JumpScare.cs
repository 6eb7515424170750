using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Lemon
{
    /// <summary>The full-screen scare at the end of a Lemon round: its body flashes while its animations play.</summary>
    public class JumpScare : MonoBehaviour
    {
        public Image body;

        [SerializeField] private DOTweenAnimation[] animations;

        public void RunAnimations()
        {
            foreach (var animation in animations)
            {
                animation.DORestart();
            }
        }

        // Tomato Crazy: the scare is held still until a round counts down, and jumps when the time is out.
        public void Init(int level) => StopCounting();

        public void StartJump() => RunAnimations();

        public void ResumeCounting()
        {
            foreach (var animation in animations)
                animation.DOPlay();
        }

        public void StopCounting()
        {
            foreach (var animation in animations)
                animation.DOPause();
        }
    }
}
