using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
    /// <summary>Something that shows a Progressor's state; the Progressor calls UpdateTarget on each change.</summary>
    public class ProgressTarget : MonoBehaviour
    {
        public float min = 0;
        public float max = 100;

        public virtual void UpdateTarget(Progressor progressor)
        {
        }

        protected virtual void Reset()
        {
        }
    }
}
