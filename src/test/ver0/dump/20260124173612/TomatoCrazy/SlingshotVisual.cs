using UnityEngine;

namespace TomatoCrazy
{
	public class SlingshotVisual : MonoBehaviour
	{
		// Fields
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

		// Properties
		public Transform Pad
		{
			get { return default(Transform); }
		}

		public Vector3 PadPosition
		{
			get { return default(Vector3); }

			set { }
		}

		// Methods
		private void Start()
		{
		}

		private void LateUpdate()
		{
		}

		public void SetPadKinematic(bool value)
		{
		}
	}
}
