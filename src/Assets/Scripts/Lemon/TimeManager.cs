/*
 * Returns WaitForSeconds from MonoManager's cache, so equal durations reuse one instance.
 */
using UnityEngine;

namespace Lemon
{
    /// <summary>Cached yield instructions: MonoManager's.</summary>
    public static class TimeManager
    {
        public static WaitForSeconds WaitForSeconds(float seconds)
        {
            return MonoManager.Instance.YieldInstruction.WaitForSeconds(seconds);
        }
    }
}
