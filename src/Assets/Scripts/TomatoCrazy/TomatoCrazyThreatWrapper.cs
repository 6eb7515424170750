using UnityEngine;
using VelvaLin.UI.ProgressSystem;

namespace TomatoCrazy
{
    /// <summary>A threat the bullets hit: each bullet that enters it takes its damage from the HP data (shared with the HP bar).</summary>
    public class TomatoCrazyThreatWrapper : MonoBehaviour
    {
        [SerializeField] private int threatIndex = 1;
        [SerializeField] private NumberProgressableData<int> hpData;

        public int ThreatIndex => threatIndex;

        /// <summary>A clone at the local position under the parent, counted among the active threats.</summary>
        public WaitToken<TomatoCrazyThreatWrapper> CloneAsync(Vector3 localPosition, Transform parent)
        {
            var clone = Instantiate(this, parent);
            clone.transform.localPosition = localPosition;
            TomatoCrazyThreatGenerator.ActiveThreats.Add(clone);
            return new WaitToken<TomatoCrazyThreatWrapper>(clone);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            var bullet = other.GetComponent<Bullet>();
            if (bullet == null)
                return;

            hpData.Data.currentValue = Mathf.Max(0, hpData.Data.currentValue - Mathf.RoundToInt(bullet.damage));
        }

        private void OnDestroy()
        {
            TomatoCrazyThreatGenerator.ActiveThreats.Remove(this);
        }
    }
}
