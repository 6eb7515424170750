/*
 * Moves a fired projectile in a straight line each frame and, on trigger contacts, either bounces
 * it off objects tagged Wall or removes it. Gun spawns it, calls Fly with the launch direction,
 * and may later call DestroySelfSilentImmediate to clear it. Each bounce mirrors the direction and
 * counts toward maxNumberBounceWall.
 */
using DG.Tweening;
using Firebase.Analytics;
using VelvaLin.AudioSystem;
using UnityEngine;

namespace TomatoCrazy
{
    //Viên đạn của game tomato crazy mode
    public class Bullet : MonoBehaviour
    {
        [SerializeField]
        public float moveSpeed;
        
        [SerializeField]
        public float damage;
        
        [SerializeField]
        public int maxNumberBounceWall;
        
        [SerializeField]
        public Transform visual;

        [SerializeField] [Header("Sound")]
        public AudioAsset hitSfx;

        private bool isFlying;

        private Vector2 flyDirection;

        private int currentNumberBounceWall;
        
        //----------

        private void Update()
        {
            if (!isFlying)
                return;

            // The direction is not normalized, so its length scales the speed; Gun passes the raw
            // drag vector.
            Vector3 deltaMove = flyDirection * (moveSpeed * Time.deltaTime);
            transform.position = transform.position + deltaMove;
        }

        public void Fly(Vector2 direction)
        {
            isFlying = true;
            flyDirection = direction;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!isFlying)
                return;

            //Nếu drag ra ngoài giàn nẹp cao su thì không bị nảy ngược
            if (other.CompareTag("GunItself"))
                return;

            //Nếu không nẩy vào wall thì mất
            if (!other.CompareTag("Wall"))
            {
                DestroySelf();
                return;
            }
            
            Vector2 nextMove = flyDirection * (moveSpeed * Time.deltaTime * 2);
            // Casts from a point two frames' travel ahead to get a surface normal. The normal
            // comes from whatever collider this ray hits, which may not be the trigger just
            // entered.
            RaycastHit2D hit = Physics2D.Raycast(transform.position + (Vector3) nextMove, flyDirection);
            Debug.DrawRay(transform.position, flyDirection, Color.white, 2);
            
            if (hit.collider == null)
            {
                DestroySelf();
                return;
            }
            
            //Khi đến giới hạn bounce thì mất
            if (currentNumberBounceWall >= maxNumberBounceWall)
            {
                DestroySelf();
                return;
            }
            
            HitWall hitWall = other.GetComponent<HitWall>();
            flyDirection = Vector2.Reflect(flyDirection, hit.normal);
            hitWall.PlayAnim();
            hitSfx.Play();
            currentNumberBounceWall++;
        }

        private void DestroySelf()
        {
            visual.gameObject.SetActive(false);
            // The object stays for half a second with its visual hidden and keeps moving in Update
            // meanwhile.
            Destroy(gameObject, 0.5f);
        }

        //Phá bỏ mọi logic khi viên đạn được reset
        public void DestroySelfSilentImmediate()
        {
            DOTween.Kill(transform);
            visual.gameObject.SetActive(false);
            Destroy(gameObject, 0.5f);
        }
    }
}
