using Lemon;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.AudioSystem;

namespace LemonInvaders
{
    public class KnifeBullet : MonoBehaviour
    {
        [SerializeField] float speed = 75;
        [SerializeField] int damage;
        [SerializeField] int maxBounce = 0;
        [SerializeField] GameObject trailUpgradeDamage;

        [Header("Effect & Sound")]
        [SerializeField] GameObject hitEffect;
        [Header("Sound")]
        [SerializeField] AudioAsset soundKnifeHit;
        [SerializeField] AudioAsset soundInitKnife;
        [SerializeField] AudioAsset soundKnifeHitBg;

        int bounceCount = 0;
        Vector2 currentDirection;
        List<EnemyBase> listKilled = new List<EnemyBase>();
        public int Damage { get => damage; set => damage = value; }

        void Start()
        {
            SoundPlayerCollection.Instance.Play(soundInitKnife);
        }

        public void Fly(Vector2 direction)
        {
            currentDirection = direction;
        }

        void Update()
        {
            transform.Translate(speed * Time.deltaTime * currentDirection.normalized);
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.TryGetComponent<EnemyBase>(out var enemyBase))
            {
                if (CheckKilledEnemy(enemyBase))
                    return;
                listKilled.Add(enemyBase);
                enemyBase.TakeDamage(this.damage);
                Instantiate(hitEffect, transform.position, Quaternion.identity, transform);
                SoundPlayerCollection.Instance.Play(soundKnifeHitBg);
                DestroyYourSelf();
            }
            else if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                if (bounceCount < maxBounce)
                {
                    var hitPoint = collision.ClosestPoint(transform.position);
                    var normalVec = transform.position - (Vector3)hitPoint;
                    currentDirection = Vector2.Reflect(currentDirection, ((Vector2)normalVec).normalized);
                    bounceCount++;
                }
                else
                {
                    DestroyYourSelf();
                    Instantiate(hitEffect, transform.position, Quaternion.identity, transform);
                    SoundPlayerCollection.Instance.Play(soundKnifeHit);
                }
            }
        }


        private bool CheckKilledEnemy(EnemyBase enemy)
        {
            return listKilled.Contains(enemy);
        }

        void DestroyYourSelf()
        {
            if (trailUpgradeDamage)
                trailUpgradeDamage.transform.parent = null;
            Destroy(gameObject);
        }
    }
}
