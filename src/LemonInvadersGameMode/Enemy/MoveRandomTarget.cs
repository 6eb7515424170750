/*
 * Wanders an object between random points. Each target is a temporary GameObject destroyed after 5
 * seconds, and Update steps toward it at a fixed speed, picking a new one when it is reached or
 * already destroyed.
 */
using UnityEngine;

namespace LemonInvaders
{
    public class MoveRandomTarget : MonoBehaviour
    {
        [SerializeField] private float speed;
        [SerializeField] private float randomX;
        [SerializeField] private float randomY;

        Transform targetObj;

        public Transform TargetPositon { get => targetObj; set => targetObj = value; }
        public float Speed { get => speed; set => speed = value; }

        void OnEnable()
        {
            var pos = transform.position;
            // The first target is offset from the current position by up to randomX and randomY.
            pos.x += Random.Range(-randomX, randomX);
            pos.y += Random.Range(-randomY, randomY);
            var tempTarget = new GameObject("Target");
            tempTarget.transform.position = pos;
            TargetPositon = tempTarget.transform;
            Destroy(tempTarget, 5);
        }

        void FindNewTarget()
        {
            var pos = transform.position;
            // Later targets replace x and y outright, so they lie in the box around the world
            // origin, keeping only the current z.
            pos.x = Random.Range(-randomX, randomX);
            pos.y = Random.Range(-randomY, randomY);
            var tempTarget = new GameObject("Target");
            tempTarget.transform.position = pos;
            TargetPositon = tempTarget.transform;
            Destroy(tempTarget, 5);
        }

        void Update()
        {
            if (TargetPositon == null)
            {
                FindNewTarget();
            }
            var currentSpeed = speed * Time.deltaTime;
            // Assigning the Vector2 result sets z to 0, and the target has no parent, so its
            // localPosition is its world position.
            transform.position = Vector2.MoveTowards(transform.position, TargetPositon.localPosition, currentSpeed);
            // MoveTowards lands exactly on the target once it is within one step, so exact
            // equality detects arrival.
            if ((transform.position.x == TargetPositon.localPosition.x) && (transform.position.y == TargetPositon.localPosition.y))
            {
                Destroy(TargetPositon.gameObject);
                FindNewTarget();
            }
        }
    }

}
