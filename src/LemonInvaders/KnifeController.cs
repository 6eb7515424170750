/*
 * Moves a pickup knife each frame toward the scene's KnifePick, which is looked up each time the
 * object is enabled, spinning the knife when spinKnife is set. On arrival it adds one to
 * KnifePick.KnifeCount, clears the spin and despawns its object.
 */
using Lemon;
using UnityEngine;

namespace LemonInvaders
{
    /// <summary>A knife to pick up: it flies to the launcher (spinning when spinKnife) and adds one knife there.</summary>
    public class KnifeController : MonoBehaviour
    {
        [SerializeField] private float speed = 40f;
        [SerializeField] private float spinSpeed = 720f;
        public bool spinKnife;

        private KnifePick knifePick;

        private void OnEnable()
        {
            knifePick = FindObjectOfType<KnifePick>();
        }

        private void Update()
        {
            if (spinKnife)
                transform.eulerAngles += new Vector3(0, 0, spinSpeed * Time.deltaTime);
            transform.position = Vector3.MoveTowards(transform.position, knifePick.transform.position, speed * Time.deltaTime);
            // Exact equality works because MoveTowards returns the target itself once the
            // remaining distance fits within one step.
            if (transform.position == knifePick.transform.position)
            {
                knifePick.KnifeCount += 1;
                spinKnife = false;
                gameObject.Despawn();
            }
        }
    }
}
