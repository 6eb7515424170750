/*
 * Draws a slingshot's pad and two rubber bands every frame. LateUpdate moves the pad onto
 * bulletHolder when one is set, otherwise back to the rest position taken in Start, then stretches
 * each band between a body anchor and a pad anchor. The pad body starts kinematic, and
 * SetPadKinematic switches that from outside.
 */
using UnityEngine;

namespace TomatoCrazy
{
	public class SlingshotVisual : MonoBehaviour
	{
		[SerializeField]
		private Transform bodyLeftAnchorPoint;

		[SerializeField]
		private Transform bodyRightAnchorPoint;

		[SerializeField]
		private Transform pad;

		[SerializeField]
		private Rigidbody2D padRigidbody;

		[SerializeField]
		private SpringJoint2D padSpringJoint;

		[SerializeField]
		private Transform padLeftAnchorPoint;

		[SerializeField]
		private Transform padRightAnchorPoint;

		[SerializeField]
		private LineRenderer rubberBandLeft;

		[SerializeField]
		private LineRenderer rubberBandRight;

		public Transform bulletHolder;

		private Vector3 padRestPosition;

		public Transform Pad
		{
			get { return pad; }
		}

		public Vector3 PadPosition
		{
			get { return pad.position; }

			set { pad.position = value; }
		}

		private void Start()
		{
			// Stored as a local position, so the rest point follows the slingshot when its parent
			// moves.
			padRestPosition = pad.localPosition;
			SetPadKinematic(true);
		}

		private void LateUpdate()
		{
			if (bulletHolder != null)
				PadPosition = bulletHolder.position;
			else
				pad.localPosition = padRestPosition;

			// Bands are set after the pad is placed, so both ends use this frame's pad position.
			rubberBandLeft.SetPosition(0, bodyLeftAnchorPoint.position);
			rubberBandLeft.SetPosition(1, padLeftAnchorPoint.position);
			rubberBandRight.SetPosition(0, bodyRightAnchorPoint.position);
			rubberBandRight.SetPosition(1, padRightAnchorPoint.position);
		}

		public void SetPadKinematic(bool value)
		{
			padRigidbody.isKinematic = value;
		}
	}
}
