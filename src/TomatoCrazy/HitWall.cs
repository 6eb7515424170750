using UnityEngine;

namespace TomatoCrazy
{
    /// <summary>A wall the bullets bounce off; it plays its hit animation at each bounce.</summary>
    public class HitWall : MonoBehaviour
    {
        private const string ANIM_NAME_hit = "Hit";

        [SerializeField]
        private Animator animator;

        public void PlayAnim()
        {
            // Layer 0 with normalized time 0 restarts the clip even while it plays, so each bounce
            // shows it from the start.
            animator.Play(ANIM_NAME_hit, 0, 0f);
        }
    }
}
