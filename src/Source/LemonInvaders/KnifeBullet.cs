/*
 * Moves a thrown knife straight along its heading, damages the first enemy it touches and then
 * removes itself, and reflects off ground-layer colliders until its bounce allowance runs out.
 * KnifePick spawns it, calls Fly and sets Damage; the static onDeath subject reports its end.
 */
using Lemon;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AudioSystem;
using VelvaLin.RxSystem;

namespace LemonInvaders
{
    public class KnifeBullet : MonoBehaviour
    {
        [SerializeField] float speed = 75;
        [SerializeField] int damage;
        /// <summary>
        /// With the default of 0, the first ground hit ends the knife instead of reflecting it.
        /// </summary>
        [SerializeField] int maxBounce = 0;
        [SerializeField] GameObject trailUpgradeDamage;

        [Header("Effect & Sound")]
        [SerializeField] GameObject hitEffect;
        [Header("Sound")]
        [SerializeField] AudioAsset soundKnifeHit;
        [SerializeField] AudioAsset soundInitKnife;
        [SerializeField] AudioAsset soundKnifeHitBg;

        int bounceCount = 0;
        bool isDead;
        Vector2 currentDirection;
        /// <summary>
        /// Enemies this knife has already damaged, so a repeat trigger with the same enemy deals no
        /// second hit.
        /// </summary>
        List<EnemyBase> listKilled = new List<EnemyBase>();
        public int Damage { get => damage; set => damage = value; }

        /// <summary>Sent when a knife is gone (it hit an enemy, or a wall once out of bounces).</summary>
        public static readonly Subject<KnifeBullet> onDeath = new Subject<KnifeBullet>();

        void Start()
        {
            soundInitKnife.Play();
        }

        public void Fly(Vector2 direction)
        {
            currentDirection = direction;
        }

        void Update()
        {
            // The heading is normalized, so speed alone sets units per second; before Fly is
            // called the heading is zero and the knife stays put.
            transform.Translate(speed * Time.deltaTime * currentDirection.normalized, Space.World);
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Destroy only takes effect at the end of the frame, so this flag stops further
            // triggers in that frame from acting again.
            if (isDead)
                return;
            if (collision.TryGetComponent<EnemyBase>(out var enemyBase))
            {
                if (CheckKilledEnemy(enemyBase))
                    return;
                listKilled.Add(enemyBase);
                enemyBase.OnHitDame(this.damage);
                Destroy(Instantiate(hitEffect, transform.position, Quaternion.identity), 1f);
                soundKnifeHitBg.Play();
                DestroyYourSelf();
            }
            else if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                if (bounceCount < maxBounce)
                {
                    var hitPoint = collision.ClosestPoint(transform.position);
                    // The vector from the contact point to the knife's center serves as the
                    // surface normal; moving (1,-1) onto a floor below gives normal (0,1), and
                    // Reflect yields (1,1).
                    var normalVec = transform.position - (Vector3)hitPoint;
                    currentDirection = Vector2.Reflect(currentDirection, ((Vector2)normalVec).normalized);
                    bounceCount++;
                }
                else
                {
                    DestroyYourSelf();
                    Destroy(Instantiate(hitEffect, transform.position, Quaternion.identity), 1f);
                    soundKnifeHit.Play();
                }
            }
        }


        private bool CheckKilledEnemy(EnemyBase enemy)
        {
            return listKilled.Contains(enemy);
        }

        void DestroyYourSelf()
        {
            // Detaching the trail keeps it from being destroyed with the knife.
            if (trailUpgradeDamage)
                trailUpgradeDamage.transform.parent = null;
            isDead = true;
            Destroy(gameObject);
            onDeath.Send(this);
        }
    }
}
