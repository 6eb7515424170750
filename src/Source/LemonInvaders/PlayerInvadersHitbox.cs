/*
 * Trigger on the player's body: touching an object with an EnemyBase destroys that enemy, plays
 * the hit sound and kills the player.
 */
using LemonTrap;
using UnityEngine;
using VelvaLin.AudioSystem;

namespace LemonInvaders
{
    public class PlayerInvadersHitbox : MonoBehaviour
    {
        [SerializeField] PlayerInvadersBase player;
        [Header("Sound")]
        [SerializeField] AudioAsset soundHitEnemy;
        public PlayerInvadersBase Player => player;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Triggers from objects without an EnemyBase are ignored, so only enemy contact
            // reaches OnDeath.
            if (collision.TryGetComponent<EnemyBase>(out var enemyInvaders))
            {
                enemyInvaders.DesTroyEnemy();
                soundHitEnemy.Play();
                player.OnDeath();
            }
        }
    }
}
