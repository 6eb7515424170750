using UnityEngine;

namespace LemonInvaders
{
    /// <summary>The player's knife thrower: the point its knives come to (knifeFire), and the upgrade that makes them hit harder.</summary>
    public class KnifeThrower : MonoBehaviour
    {
        public GameObject knifeFire;
        [SerializeField] private KnifePick knifePick;
        [SerializeField] private int upgradeDamage = 2;

        private bool isUpgrade;

        /// <summary>While true, the knives thrown do upgradeDamage instead of 1.</summary>
        public bool IsUpgrade
        {
            get { return isUpgrade; }
            set
            {
                isUpgrade = value;
                knifePick.CurrentDamageKnife = value ? upgradeDamage : 1;
            }
        }
    }
}
