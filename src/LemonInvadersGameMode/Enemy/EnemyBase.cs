using System.Collections;
using System.Collections.Generic;
using Lemon;
using UnityEngine;

namespace LemonInvaders
{
    /// <summary>
    /// Base for every enemy. Its level picks its body and its speed, so each level from Level1
    /// upward needs a matching entry in bodyEnemy and speedEnemy.
    /// </summary>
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

        /// <summary>
        /// Cached in Start because ActiveColliderWait switches it off and on after each hit.
        /// </summary>
        Collider2D collider;
        private void Start()
        {
            collider = GetComponent<Collider2D>();
        }

        protected virtual void UpdateUIEnemy()
        {
            // Level1 maps to index 0, the next level to 1, and so on. A level without an entry in
            // either array throws here.
            bodyEnemy[(int)currentLevel - (int)InvadersEnemyLevel.Level1].SetActive(true);
            MoveToWard.Speed = SpeedEnemy[(int)currentLevel - (int)InvadersEnemyLevel.Level1];
        }

        /// <summary>The enemy (at its CurrentLevel) starts walking toward its target.</summary>
        public virtual void EnemyStart()
        {
            // Every body is hidden first, so only the current level's body shows. UpdateUIEnemy
            // only ever turns one on.
            foreach (GameObject body in bodyEnemy)
                body.SetActive(false);
            LemonState = Lemon.LemonState.HEAL_TARGET;
            UpdateUIEnemy();
        }

        /// <summary>A hit takes damage levels off; below the first level it dies, else it shows its new level and is not hit again for 0.2 s.</summary>
        public virtual void OnHitDame(int damage = 1)
        {
            // The old body is hidden before the level changes, because afterwards its index can no
            // longer be computed.
            bodyEnemy[(int)currentLevel - (int)InvadersEnemyLevel.Level1].SetActive(false);
            // Damage larger than the levels left clamps at Dead instead of going below it, so any
            // overkill still ends in OnDeath.
            currentLevel = (InvadersEnemyLevel)Mathf.Max((int)InvadersEnemyLevel.Dead, (int)currentLevel - damage);
            if (currentLevel == InvadersEnemyLevel.Dead)
            {
                OnDeath();
                return;
            }
            UpdateUIEnemy();
            StartCoroutine(ActiveColliderWait());
        }

        IEnumerator ActiveColliderWait()
        {
            // With the collider off, a single contact cannot count as several hits within the same
            // 0.2 s.
            collider.enabled = false;
            yield return new WaitForSeconds(0.2f);
            collider.enabled = true;
        }
        /// <summary>Killed: its death action runs (the manager counts it), then it leaves.</summary>
        public virtual void OnDeath()
        {
            GetComponent<CommonController>().deathAcion?.Invoke();
            DesTroyEnemy();
        }

        /// <summary>It reached its target: it stops there.</summary>
        public virtual void OnComplete()
        {
            LemonState = Lemon.LemonState.NONE;
        }

        /// <summary>It leaves the field, back to its pool.</summary>
        public virtual void DesTroyEnemy()
        {
            LemonState = Lemon.LemonState.NONE;
            gameObject.Despawn();
        }

        public virtual void EnemyHitKnife(SpriteRenderer sprite)
        {

        }
    }
}
