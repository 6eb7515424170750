/*
 * Moves the player by dragging. On press it records the pointer's point on a plane at the root's
 * starting depth. Each frame while held, it adds the pointer's movement on that plane to a target,
 * clamps the target to ±RangeMoveX/Y, and moves the root toward it at a capped speed. Update does
 * nothing until a coroutine started in OnEnable finds LemonManager, takes the main camera and
 * hands the move ranges to the manager.
 */
using System.Collections;
using Lemon;
using UnityEngine;

namespace LemonTrap
{
	public class PlayerMove : MonoBehaviour
	{
		protected Transform myTransform;

		[Header("Move")]
		[SerializeField]
		private float moveSpeedMax;

		[SerializeField]
		private float RangeMoveX;

		[SerializeField]
		private float RangeMoveY;

		[SerializeField]
		private GameObject followTutorial;

		private float moveSpeed;

		private Ray _ray;

		private Plane _xy;

		private float _distance;

		private Vector3 _targetPosition;

		private Camera _cam;

		private bool isTouching;

		private Vector3 _oldMousePosition;

		private int _touchIndex;

		private bool isMovingWin;

		private int moveType;

		[HideInInspector]
		public bool checkStartGame;

		public bool IsTouching
		{
			get
			{
				return isTouching;
			}
		}

		private void Awake()
		{
			// The root is moved, so the whole hierarchy follows the drag, not just this object.
			myTransform = transform.root;
			moveSpeed = moveSpeedMax;
			// A plane facing along z through the root's starting z, so every pointer ray is
			// projected at the player's depth.
			_xy = new Plane(Vector3.forward, new Vector3(0f, 0f, myTransform.position.z));
			_targetPosition = myTransform.position;
		}

		protected void OnEnable()
		{
			StartCoroutine(DelayGetRangeMove());
		}

		private IEnumerator DelayGetRangeMove()
		{
			yield return new WaitUntil(() => LemonManager.instance != null);
			_cam = Camera.main;
			LemonManager.instance.RangeMoveX = RangeMoveX;
			LemonManager.instance.RangeMoveY = RangeMoveY;
		}

		private void Update()
		{
			if (_cam == null)
			{
				return;
			}
			if (Input.GetMouseButtonDown(0))
			{
				isTouching = true;
				// The start point is taken on press so the first held frame adds no jump, only
				// movement from here on.
				_oldMousePosition = GetWorldPositionOnPlane(GetMousePosition());
				followTutorial.SetActive(false);
			}
			else if (Input.GetMouseButtonUp(0))
			{
				isTouching = false;
			}
			if (isTouching)
			{
				Vector3 mousePosition = GetWorldPositionOnPlane(GetMousePosition());
				_targetPosition += mousePosition - _oldMousePosition;
				// Clamping the target, not the transform, keeps the player inside the range: with
				// RangeMoveX 2, a target at 1.5 dragged by +1 stops at 2.
				_targetPosition.x = Mathf.Clamp(_targetPosition.x, -RangeMoveX, RangeMoveX);
				_targetPosition.y = Mathf.Clamp(_targetPosition.y, -RangeMoveY, RangeMoveY);
				_oldMousePosition = mousePosition;
			}
			// This runs even when not touching, so the player keeps gliding to the last target at
			// up to moveSpeed units per second.
			myTransform.position = Vector3.MoveTowards(myTransform.position, _targetPosition, moveSpeed * Time.deltaTime);
		}

		private Vector3 GetMousePosition()
		{
			// Uses the touch at _touchIndex when that many touches exist, otherwise the mouse
			// position.
			return Input.touchCount > _touchIndex ? (Vector3)Input.GetTouch(_touchIndex).position : Input.mousePosition;
		}

		public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition)
		{
			_ray = _cam.ScreenPointToRay(screenPosition);
			// The bool result is ignored; on a miss the distance Raycast hands back is used as is.
			_xy.Raycast(_ray, out _distance);
			return _ray.GetPoint(_distance);
		}
	}
}
