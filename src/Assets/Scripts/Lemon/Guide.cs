/*
 * Places a guide dot: Show moves it to a world position, tints it, then activates it.
 */
using UnityEngine;

namespace Lemon
{
    /// <summary>A dot of a guide line.</summary>
    public class Guide : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer dot;

        public void Show(Vector3 position, Color color)
        {
            transform.position = position;
            dot.color = color;
            gameObject.SetActive(true);
        }
    }
}
