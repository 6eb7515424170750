/*
 * Places a Transform on the straight line between pointA and pointB according to the progressor's
 * selected progress value.
 */
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
	[AddComponentMenu("VelvaLin/UI/ProgressSystem/ProgressTargetTwoPoint")]
	public class ProgressTargetTwoPoint : ProgressTarget
	{
		public TargetProgress targetProgress;
		public Transform targetMove;
		public Transform pointA;
		public Transform pointB;

		public override void UpdateTarget(Progressor progressor)
		{
			float normalizedValue = TargetProgressUtil.GetTargetProgress(progressor, this.targetProgress);

			// The endpoints are read in world space on every update, so moving pointA or pointB
			// shifts the target accordingly.
			Vector3 pointPosition = Vector3.Lerp(
				this.pointA.position, this.pointB.position, normalizedValue);
			this.targetMove.position = pointPosition;
		}
	}
}
