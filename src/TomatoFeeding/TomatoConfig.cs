using UnityEngine;

namespace TomatoFeeding
{
    /// <summary>The Feeding mode's settings (Resources "Configs/TomatoConfig"): maxPoint, the last level; requestTime, the seconds the tomato waits for its food.</summary>
    [CreateAssetMenu(fileName = "TomatoConfig", menuName = "Configs/TomatoConfig")]
    public class TomatoConfig : ScriptableObject
    {
        public int maxPoint;
        public float requestTime;

        public static TomatoConfig Load()
        {
            return Resources.Load<TomatoConfig>("Configs/TomatoConfig");
        }
    }
}
