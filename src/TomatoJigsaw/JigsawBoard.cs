using System;
using System.Collections.Generic;
using UnityEngine;

namespace TomatoJigsaw
{
    /// <summary>The grid: rows × columns cells centred on the board, each holding at most one piece.</summary>
    public class JigsawBoard : MonoBehaviour
    {
        [SerializeField] private float cellSize = 1f;

        private readonly List<BoxCollider2D> cells = new List<BoxCollider2D>();
        private JigsawPiece[] pieces = new JigsawPiece[0];

        /// <summary>The piece in each cell (null: empty), in cell order.</summary>
        public JigsawPiece[] JigsawPieces => pieces;
        public int CellCount => cells.Count;

        public void Init(int rows, int columns)
        {
            for (int i = 0; i < rows * columns; i++)
            {
                var cell = new GameObject("Cell" + i).AddComponent<BoxCollider2D>();
                cell.transform.SetParent(transform, false);
                cell.transform.localPosition = new Vector3((i % columns - (columns - 1) / 2f) * cellSize, ((rows - 1) / 2f - i / columns) * cellSize, 0);
                cell.size = Vector2.one * cellSize;
                cells.Add(cell);
            }
            pieces = new JigsawPiece[cells.Count];
        }

        public void Clear()
        {
            foreach (var cell in cells)
                Destroy(cell.gameObject);
            cells.Clear();
            pieces = new JigsawPiece[0];
        }

        /// <summary>The cell under the point, or -1.</summary>
        public int GetCellIndex(Vector2 point)
        {
            return cells.FindIndex(cell => cell.OverlapPoint(point));
        }

        public JigsawPiece GetPiece(int cellIndex)
        {
            return pieces[cellIndex];
        }

        /// <summary>Moves the piece into the cell (out of the cell it was in).</summary>
        public void PutPiece(JigsawPiece piece, int cellIndex)
        {
            RemovePiece(piece);
            pieces[cellIndex] = piece;
            piece.CellIndex = cellIndex;
            piece.transform.SetParent(cells[cellIndex].transform);
            piece.transform.localPosition = Vector3.zero;
        }

        public void RemovePiece(JigsawPiece piece)
        {
            if (piece.InGrid)
                pieces[piece.CellIndex] = null;
            piece.CellIndex = -1;
        }

        /// <summary>True when every cell holds a piece.</summary>
        public bool CheckCompleted()
        {
            return pieces.Length > 0 && Array.TrueForAll(pieces, piece => piece != null);
        }
    }
}
