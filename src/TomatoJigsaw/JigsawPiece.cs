using UnityEngine;

namespace TomatoJigsaw
{
    /// <summary>One piece of the picture: the cell it belongs in, and the cell it sits in (-1 while out of the grid).</summary>
    public class JigsawPiece : MonoBehaviour
    {
        [SerializeField] private BoxCollider2D boxCollider2D;

        public int Index { get; private set; }
        public int CellIndex { get; set; } = -1;
        public bool InGrid => CellIndex >= 0;

        public void Init(int index)
        {
            Index = index;
            CellIndex = -1;
            name = "Piece" + index;
        }

        public bool Contains(Vector2 point)
        {
            return boxCollider2D.OverlapPoint(point);
        }
    }
}
