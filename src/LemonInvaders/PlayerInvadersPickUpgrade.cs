using UnityEngine;

namespace LemonInvaders
{
    /// <summary>The player's picked upgrades: the health and speed a round starts it with.</summary>
    public class PlayerInvadersPickUpgrade : MonoBehaviour
    {
        [SerializeField] private int hpPlayer = 1;
        [SerializeField] private float speedPlayer = 1f;

        public int CurrentHPPlayer => hpPlayer;
        public float CurrentSpeedPlayer => speedPlayer;
    }
}
