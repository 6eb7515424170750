/*
 * Shows progress by resizing a fill RectTransform through its anchors. On each UpdateTarget it
 * reads the chosen progress value and turns it into an anchorMin/anchorMax pair. The pair spans
 * the whole cross axis and covers a progress-sized share of the main axis, growing from the edge
 * that direction names.
 */
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
    public class ProgressTargetChangeAnchor : ProgressTarget
    {
        public TargetProgress targetProgress;
        public Direction direction;
        public RectTransform fillRectTransform;

        public override void UpdateTarget(Progressor progressor)
        {
            base.UpdateTarget(progressor);

            var targetProgress = TargetProgressUtil.GetTargetProgress(progressor, this.targetProgress);
            CalculateAnchoredMinMax(targetProgress, out var anchoredMin, out var anchoredMax);

            fillRectTransform.anchorMin = anchoredMin;
            fillRectTransform.anchorMax = anchoredMax;
        }

        private void CalculateAnchoredMinMax(float progress, out Vector2 anchoredMin, out Vector2 anchoredMax)
        {
            switch (direction)
            {
                case Direction.LeftToRight:
                    anchoredMin = new Vector2(0, 0);
                    anchoredMax = new Vector2(progress, 1);
                    break;

                case Direction.RightToLeft:
                    // Anchors are fractions of the parent rect, so progress 0.3 here gives min
                    // (0.7, 0) and max (1, 1), and the fill covers the right 30 percent.
                    anchoredMin = new Vector2(1 - progress, 0);
                    anchoredMax = new Vector2(1, 1);
                    break;

                case Direction.BottomToTop:
                    anchoredMin = new Vector2(0, 0);
                    anchoredMax = new Vector2(1, progress);
                    break;

                case Direction.TopToBottom:
                    anchoredMin = new Vector2(0, 1 - progress);
                    anchoredMax = new Vector2(1, 1);
                    break;

                // A value outside the four named directions collapses both anchors to the parent's
                // bottom-left corner.
                default:
                    anchoredMin = new Vector2(0, 0);
                    anchoredMax = new Vector2(0, 0);
                    break;
            }
        }

        public enum Direction
        {
            LeftToRight = 0,
            RightToLeft = 1,
            BottomToTop = 2,
            TopToBottom = 3,
        }
    }
}
