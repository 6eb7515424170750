/*
 * Builds a level's puzzle and runs the mouse drag of its pieces each frame. CreatePuzzle makes one
 * piece per board cell and hands them all to the sandbox. Update picks up the piece under a fresh
 * click, moves it while the button is held, and drops it on release. DropPiece chooses between an
 * empty cell, the piece's own cell and the sandbox. Only a move into an empty cell raises
 * OnPutPieceInGrid_WithNewPosInGrid. ClearInstance has to run before the next CreatePuzzle,
 * because Init on the board and this list both append to what the old level left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TomatoJigsaw
{
    /// <summary>Builds a level's puzzle (board cells, one piece per cell waiting in the sandbox) and lets the player drag pieces:
    /// onto an empty cell (OnPutPieceInGrid_WithNewPosInGrid), back onto their own cell, or anywhere else back into the sandbox.</summary>
    public class JigsawController : MonoBehaviour
    {
        [SerializeField] private JigsawBoard jigsawBoard;
        [SerializeField] private JigsawPieceSandBox jigsawSandbox;
        [SerializeField] private JigsawPiece piecePrefab;
        [SerializeField] private JigsawLevelConfig levelConfig;

        private readonly List<JigsawPiece> pieces = new List<JigsawPiece>();
        private JigsawPiece draggingPiece;
        private Vector3 dragOffset;

        public JigsawBoard JigsawBoard => jigsawBoard;

        public event Action OnPutPieceInGrid_WithNewPosInGrid;

        public void CreatePuzzle(int level)
        {
            JigsawLevel levelData = levelConfig.GetLevel(level);
            jigsawBoard.Init(levelData.rows, levelData.columns);
            for (int i = 0; i < jigsawBoard.CellCount; i++)
            {
                JigsawPiece piece = Instantiate(piecePrefab);
                piece.Init(i);
                pieces.Add(piece);
            }
            jigsawSandbox.HoldListPieceAndRandomIndex(pieces);
        }

        public void ClearInstance()
        {
            draggingPiece = null;
            foreach (var piece in pieces)
                Destroy(piece.gameObject);
            pieces.Clear();
            jigsawBoard.Clear();
        }

        private void Update()
        {
            // No input is read before a puzzle exists or once every cell holds a piece.
            if (pieces.Count == 0 || jigsawBoard.CheckCompleted())
                return;

            Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A click that lands on a UI element never picks up a piece.
            if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
                PickPiece(point);
            if (draggingPiece == null)
                return;

            if (Input.GetMouseButton(0))
                draggingPiece.transform.position = (Vector3)point + dragOffset;
            else
                DropPiece(point);
        }

        private void PickPiece(Vector2 point)
        {
            // Of the pieces whose collider holds the point, the one with the nearest centre wins,
            // so a click on overlapping pieces takes the closest.
            draggingPiece = pieces.Where(piece => piece.Contains(point))
                .OrderBy(piece => ((Vector2)piece.transform.position - point).sqrMagnitude)
                .FirstOrDefault();
            if (draggingPiece == null)
                return;

            dragOffset = draggingPiece.transform.position - (Vector3)point;
            // A piece lifted from the grid keeps its cell on the board while dragged; only a piece
            // from the sandbox is released from it.
            draggingPiece.transform.SetParent(transform);
            if (!draggingPiece.InGrid)
            {
                jigsawSandbox.StopScrolling();
                jigsawSandbox.ReleasePiece(draggingPiece);
            }
        }

        private void DropPiece(Vector2 point)
        {
            JigsawPiece piece = draggingPiece;
            // Cleared first, so the next frame's Update no longer moves this piece.
            draggingPiece = null;

            int cellIndex = jigsawBoard.GetCellIndex(point);
            // An empty cell under the point takes the piece, and its old cell is freed by
            // PutPiece.
            if (cellIndex >= 0 && jigsawBoard.GetPiece(cellIndex) == null)
            {
                jigsawBoard.PutPiece(piece, cellIndex);
                OnPutPieceInGrid_WithNewPosInGrid?.Invoke();
            }
            else if (cellIndex >= 0 && cellIndex == piece.CellIndex)
            {
                // Dropping back onto its own cell, still marked as held by it, re-seats the piece
                // without raising the event.
                jigsawBoard.PutPiece(piece, cellIndex);
            }
            else
            {
                // Any other drop, off the board or onto a cell held by another piece, frees the
                // piece's old cell and returns the piece to the sandbox.
                jigsawBoard.RemovePiece(piece);
                jigsawSandbox.HoldPiece(piece);
            }
        }
    }
}
