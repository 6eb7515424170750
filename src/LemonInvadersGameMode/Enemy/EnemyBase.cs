using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LemonInvaders
{
    public abstract class EnemyBase : MonoBehaviour
    {
        [SerializeField] protected GameObject[] bodyEnemy;
        [SerializeField] protected float[] speedEnemy;
        [SerializeField] protected MoveToWard moveToWard;
        [SerializeField] protected GameObject bloodPrefab;
        [SerializeField, Header("BossSound")] protected VelvaLin.AudioSystem.AudioAsset soundBossHit;
        [SerializeField] protected VelvaLin.AudioSystem.AudioAsset soundInitBoss;

        private InvadersEnemyLevel currentLevel;
        private Lemon.LemonState lemonState;
        public Lemon.LemonState LemonState { get => lemonState; set => lemonState = value; }
        public InvadersEnemyLevel CurrentLevel { get => currentLevel; set => currentLevel = value; }
        public MoveToWard MoveToWard { get => moveToWard; set => moveToWard = value; }
        public float[] SpeedEnemy { get => speedEnemy; set => speedEnemy = value; }

        Collider2D collider;
        private void Start()
        {

        }

        protected virtual void UpdateUIEnemy()
        {
            bodyEnemy[(int)currentLevel - 2].SetActive(true);
            MoveToWard.Speed = SpeedEnemy[(int)currentLevel - 2];
        }

        public virtual void EnemyStart()
        {
        }
        public virtual void OnHitDame(int damage = 1)
        {

        }

        IEnumerator ActiveColliderWait()
        {
            collider.enabled = false;
            yield return new WaitForSeconds(0.2f);
            collider.enabled = true;
        }
        public virtual void OnDeath()
        {
        }
        public virtual void OnComplete()
        {

        }
        public virtual void DesTroyEnemy()
        {

        }

        public virtual void EnemyHitKnife(SpriteRenderer sprite)
        {

        }
    }
}
