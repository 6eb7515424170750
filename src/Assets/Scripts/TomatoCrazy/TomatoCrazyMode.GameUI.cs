using UnityEngine;

namespace TomatoCrazy
{
    /// <summary>The mode's game UI shows while IsShowUI is on (a cheat turns it off, e.g. to film the game).</summary>
    public partial class TomatoCrazyMode
    {
        [SerializeField] private CanvasGroup gameUI;

        public static bool IsShowUI { get; set; } = true;

        private void LateUpdate()
        {
            gameUI.alpha = IsShowUI ? 1f : 0f;
        }
    }
}
