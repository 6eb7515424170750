using UnityEngine;

namespace GameItemSystem
{
    public static class SpriteManager
    {
        /// <summary>The sprite at its address (a Resources path).</summary>
        public static Sprite GetSprite(string address) => Resources.Load<Sprite>(address);
    }
}
