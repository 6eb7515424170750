/*
 * Abstract MonoBehaviour that keeps a gray on/off flag and passes each change to a subclass
 * through ExecuteSetGray, and with m_updateOnStart set, Start applies the serialized flag once.
 */
using UnityEngine;

namespace VelvaLin.UI
{
    public abstract class GrayEffect : MonoBehaviour
    {
        public bool IsGray
        {
            get { return m_isGray; }
            set { SetGray(value); }
        }

        public bool UpdateOnStart
        {
            get { return m_updateOnStart; }
            set { m_updateOnStart = value; }
        }

        protected virtual void Start()
        {
            if (m_updateOnStart)
                ExecuteSetGray(m_isGray);
        }

        public void SetGray(bool isGray)
        {
            // Early return means subclasses only run for a real change of state.
            if (m_isGray == isGray) return;

            m_isGray = isGray;
            ExecuteSetGray(m_isGray);
        }

        protected abstract void ExecuteSetGray(bool isGray);

        [SerializeField]
        protected bool m_isGray;
        [SerializeField]
        protected bool m_updateOnStart;
    }
}
