/*
 * A boss enemy that swaps the level bodies for a health pool shown on a slider. Starting it fills
 * health from a per-level table, each hit plays a sound, lowers health, shows blood and refreshes
 * the slider, and health at or below zero calls the manager's win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AudioSystem;

namespace LemonInvaders
{
    public class LemonBoss : EnemyBase
    {
        [SerializeField] Slider healthSlider;
        [SerializeField] GameObject hitBox;
        /// <summary>
        /// Indexed by CurrentLevel minus Level1, so Level1 starts with 10 health and the level two
        /// above it with 20.
        /// </summary>
        [SerializeField] int[] maxHealth = new[] { 10, 15, 20, 25, 30, 35, 40, 45 };
        int health;
        Coroutine waitShowCoroutine;
        public int Health { get => health; set => health = value; }

        public override void EnemyStart()
        {
            // The base call runs this class's UpdateUIEnemy, so no body is shown and no walk speed
            // is set here, and the slider value it writes is replaced below.
            base.EnemyStart();
            soundInitBoss.Play();
            healthSlider.gameObject.SetActive(true);
            health = maxHealth[(int)CurrentLevel - (int)InvadersEnemyLevel.Level1];
            healthSlider.maxValue = health;
            healthSlider.value = health;
        }

        IEnumerator HitPointWaitShow()
        {
            var bloodInit = Instantiate(bloodPrefab, hitBox.transform, false);
            Destroy(bloodInit, 0.5f);
            yield return new WaitForSeconds(0.5f);
            if (bloodInit.gameObject != null)
                DestroyImmediate(bloodInit.gameObject);
        }

        public override void OnHitDame(int damage = 1)
        {
            soundBossHit.Play();
            Health -= damage;
            // Restarting drops the pending explicit destroy of the previous blood, but its timed
            // Destroy still removes it.
            if (waitShowCoroutine != null)
                StopCoroutine(waitShowCoroutine);
            waitShowCoroutine = StartCoroutine(HitPointWaitShow());
            UpdateUIEnemy();
            if (Health <= 0)
            {
                UI.LemonInvadersManager.Instance.OnWin();
                hitBox.SetActive(false);
            }
        }

        protected override void UpdateUIEnemy()
        {
            healthSlider.value = health;
        }
    }

}
