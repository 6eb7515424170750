/*
 * Keeps jigsaw pieces in a scrollable tray, parents them under one container and lays them out in
 * a single horizontal row. Whenever pieces are held or released, the container width is recomputed
 * and every child is moved to its slot centre.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace TomatoJigsaw
{
    public class JigsawPieceSandBox : MonoBehaviour
    {
        [SerializeField] private RectTransform rectTransform;
        [SerializeField] private RectTransform pieceContainer;
        [SerializeField] private BoxCollider2D boxCollider2D;
        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private float spacing;
        [SerializeField] private float paddingLeft;
        [SerializeField] private float paddingRight;
        [SerializeField] private float snapSpeed;
        
        private void Start()
        {
            UpdateSizeBoxCollider();
        }
        
        private void UpdateSizeBoxCollider()
        {
            if (boxCollider2D is null) return;
            boxCollider2D.size = rectTransform.sizeDelta;
        }
        
        /// <summary>
        /// Subtracts both paddings and one gap per neighbouring pair; e.g. tray 1000, paddings
        /// 20+20, spacing 10 and 5 children give 1000-40-40=920.
        /// </summary>
        private float CalculatePieceContainerSizeX(int childCount)
        {
            float padding = paddingLeft + paddingRight;
            float spacingTotal = spacing * (childCount - 1);
            float totalWidth = rectTransform.rect.width;
            
            return totalWidth - padding - spacingTotal;
        }
        private void UpdatePieceContainerSize()
        {
            float sizeX = CalculatePieceContainerSizeX(pieceContainer.childCount);
            SetPieceContainerSize(sizeX);
            LayoutPieces();
        }
        private void LayoutPieces()
        {
            // Each child gets an equal slot and is placed at the slot centre, measured from the
            // tray's left edge at -width/2; continuing the example, slot 184 puts child 0 at
            // 20-500+92=-388.
            float slot = pieceContainer.sizeDelta.x / pieceContainer.childCount;
            for (int i = 0; i < pieceContainer.childCount; i++)
                pieceContainer.GetChild(i).localPosition = new Vector3(paddingLeft - rectTransform.rect.width / 2 + i * (slot + spacing) + slot / 2, 0, 0);
        }
        private void SetPieceContainerSize(float sizeX)
        {
            pieceContainer.sizeDelta = new Vector2(sizeX, pieceContainer.sizeDelta.y);
        }
        public void HoldPiece(JigsawPiece piece)
        {
            if (piece is null) return;
            
            piece.transform.SetParent(pieceContainer);
            // Starting from zero scale lets the 0.3-second DOTween scale-up pop the piece in.
            piece.transform.localScale = Vector3.zero;
            piece.transform.DOScale(Vector3.one, 0.3f);
            UpdatePieceContainerSize();
        }
        public void HoldListPieceAndRandomIndex(List<JigsawPiece> listPiece)
        {
            for (int i = 0; i < listPiece.Count; i++)
            {
                JigsawPiece piece = listPiece[i];
                if (piece is null) continue;
                piece.transform.SetParent(pieceContainer);
                // The integer Range excludes its maximum, so each piece lands at a random index
                // among the children held so far, which shuffles the row.
                piece.transform.SetSiblingIndex(UnityEngine.Random.Range(0, piece.transform.parent.childCount));
            }
            UpdatePieceContainerSize();
        }
        
        public void ReleasePiece(JigsawPiece piece)
        {
            if (piece is null) return;
            
            // The piece is not reparented here; layout uses whatever children the container has
            // now.
            UpdatePieceContainerSize();
        }
        public void StopScrolling()
        {
            if (scrollRect is null) return;
            scrollRect.StopMovement();
        }
        public void Reset()
        {
            StopScrolling();
            // After momentum stops, a zero anchored position scrolls the row back to its start.
            pieceContainer.anchoredPosition = Vector2.zero;
        }
        public void SetSizeX(float sizeX)
        {
            if (pieceContainer is null) return;
            var sizeDelta = pieceContainer.sizeDelta;
            sizeDelta.x = sizeX;
            pieceContainer.sizeDelta = sizeDelta;
        }
        
    }
}
