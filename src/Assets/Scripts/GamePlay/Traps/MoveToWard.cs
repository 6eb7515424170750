/*
 * Moves this object every frame in a straight line toward the player base's transform, which Start
 * looks up from the Lemon manager singleton.
 */
using UnityEngine;

namespace LemonTrap {
    public class TrapMoveToWard : MonoBehaviour 
    {
        public Transform TargetPositon { get; set; }

        [SerializeField] private float speed;
        [SerializeField] private TrapClass trapClass;
        [SerializeField] private TrapBase trapBase;

        private Transform targetObj;

        private Rigidbody2D rigidBody;

        // Start is called before the first frame update
        void Start()
        {
            targetObj = transform;
            // Start replaces any target assigned earlier through the property.
            TargetPositon = Lemon.LemonManager.instance.playerBase.transform;
            rigidBody = GetComponent<Rigidbody2D>();
        }

        // Update is called once per frame
        void Update()
        {
            // MoveTowards advances at most speed times deltaTime and never overshoots, so speed 3
            // at 60 fps moves 0.05 units per frame until it reaches the target.
            transform.position = Vector3.MoveTowards(transform.position, TargetPositon.position, speed * Time.deltaTime);
        }
    }
}
