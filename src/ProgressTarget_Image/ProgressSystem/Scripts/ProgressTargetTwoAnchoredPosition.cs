/*
 * Moves a RectTransform between two anchored positions by the progressor's selected progress
 * value.
 */
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
	[AddComponentMenu("VelvaLin/UI/ProgressSystem/ProgressTargetTwoAnchoredPosition")]
	public class ProgressTargetTwoAnchoredPosition : ProgressTarget
	{
		public TargetProgress targetProgress;
		public RectTransform targetMove;
		public Vector3 anchoredPositionA;
		public Vector3 anchoredPositionB;

		public override void UpdateTarget(Progressor progressor)
		{
			float normalizedValue = TargetProgressUtil.GetTargetProgress(progressor, this.targetProgress);

			// Vector3.Lerp clamps t to 0..1. anchoredPosition is a Vector2, so the z of the result
			// is dropped on assignment.
			Vector3 anchoredPosition =
				Vector3.Lerp(this.anchoredPositionA, this.anchoredPositionB, normalizedValue);
			this.targetMove.anchoredPosition = anchoredPosition;
		}
	}
}
