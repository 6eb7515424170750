/*
 * Walks an enemy straight toward its target while the enemy is in the HEAL_TARGET state, and tells
 * the enemy when it arrives.
 */
using UnityEngine;

namespace LemonInvaders
{
    public class MoveToWard : MonoBehaviour
    {
        [SerializeField] private float speed;
        private Transform targetObj;
        [SerializeField] private EnemyBase enemyBase;
        private Rigidbody2D rigidBody;

        public Transform TargetPositon { get => targetObj; set => targetObj = value; }

        public float Speed { get => speed; set => speed = value; }

        void Start()
        {
            rigidBody = GetComponent<Rigidbody2D>();
        }

        void Update()
        {
            // OnComplete sets the state to NONE, so after arrival this returns early and the enemy
            // stays put.
            if (TargetPositon == null || enemyBase.LemonState != Lemon.LemonState.HEAL_TARGET)
            {
                return;
            }
            // Speed is per second and is scaled by the manager's global enemy speed factor.
            var currentSpeed = speed * UI.LemonInvadersManager.Instance.EnemySpeedScale * Time.deltaTime;
            transform.position = Vector2.MoveTowards(transform.position, TargetPositon.position, currentSpeed);
            if ((transform.position.x == TargetPositon.position.x) && (transform.position.y == TargetPositon.position.y))
            {
                enemyBase.OnComplete();

            }
        }
    }

}
