using System.Collections;
using Lemon;
using UnityEngine;

namespace LemonTrap
{
	// Token: 0x02000331 RID: 817
	public class PlayerMove : MonoBehaviour
	{
		// Token: 0x04000A46 RID: 2630
		protected Transform myTransform;

		// Token: 0x04000A47 RID: 2631
		[Header("Move")]
		[SerializeField]
		private float moveSpeedMax;

		// Token: 0x04000A48 RID: 2632
		[SerializeField]
		private float RangeMoveX;

		// Token: 0x04000A49 RID: 2633
		[SerializeField]
		private float RangeMoveY;

		// Token: 0x04000A4A RID: 2634
		[SerializeField]
		private GameObject followTutorial;

		// Token: 0x04000A4B RID: 2635
		private float moveSpeed;

		// Token: 0x04000A4C RID: 2636
		private Ray _ray;

		// Token: 0x04000A4D RID: 2637
		private Plane _xy;

		// Token: 0x04000A4E RID: 2638
		private float _distance;

		// Token: 0x04000A4F RID: 2639
		private Vector3 _targetPosition;

		// Token: 0x04000A50 RID: 2640
		private Camera _cam;

		// Token: 0x04000A51 RID: 2641
		private bool isTouching;

		// Token: 0x04000A52 RID: 2642
		private Vector3 _oldMousePosition;

		// Token: 0x04000A53 RID: 2643
		private int _touchIndex;

		// Token: 0x04000A54 RID: 2644
		private bool isMovingWin;

		// Token: 0x04000A55 RID: 2645
		private int moveType;

		// Token: 0x04000A56 RID: 2646
		[HideInInspector]
		public bool checkStartGame;

		// Token: 0x17000224 RID: 548
		// (get) Token: 0x0600112C RID: 4396 RVA: 0x000706944 Offset: 0x706944 VA: 0x706944
		public bool IsTouching
		{
			get
			{
				return isTouching;
			}
		}

		// Token: 0x0600112D RID: 4397 RVA: 0x00070694C Offset: 0x70694C VA: 0x70694C
		private void Awake()
		{
			myTransform = transform.root;
			moveSpeed = moveSpeedMax;
			_xy = new Plane(Vector3.forward, new Vector3(0f, 0f, myTransform.position.z));
			_targetPosition = myTransform.position;
		}

		// Token: 0x0600112E RID: 4398 RVA: 0x0007069F0 Offset: 0x7069F0 VA: 0x7069F0
		protected void OnEnable()
		{
			StartCoroutine(DelayGetRangeMove());
		}

		// Token: 0x0600112F RID: 4399 RVA: 0x000706A1C Offset: 0x706A1C VA: 0x706A1C
		private IEnumerator DelayGetRangeMove()
		{
			yield return new WaitUntil(() => LemonManager.instance != null);
			_cam = Camera.main;
			LemonManager.instance.RangeMoveX = RangeMoveX;
			LemonManager.instance.RangeMoveY = RangeMoveY;
		}

		// Token: 0x06001130 RID: 4400 RVA: 0x000706A94 Offset: 0x706A94 VA: 0x706A94
		private void Update()
		{
			if (_cam == null)
			{
				return;
			}
			if (Input.GetMouseButtonDown(0))
			{
				isTouching = true;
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
				_targetPosition.x = Mathf.Clamp(_targetPosition.x, -RangeMoveX, RangeMoveX);
				_targetPosition.y = Mathf.Clamp(_targetPosition.y, -RangeMoveY, RangeMoveY);
				_oldMousePosition = mousePosition;
			}
			myTransform.position = Vector3.MoveTowards(myTransform.position, _targetPosition, moveSpeed * Time.deltaTime);
		}

		// Token: 0x06001131 RID: 4401 RVA: 0x000706D1C Offset: 0x706D1C VA: 0x706D1C
		private Vector3 GetMousePosition()
		{
			return Input.touchCount > _touchIndex ? (Vector3)Input.GetTouch(_touchIndex).position : Input.mousePosition;
		}

		// Token: 0x06001132 RID: 4402 RVA: 0x000706D70 Offset: 0x706D70 VA: 0x706D70
		public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition)
		{
			_ray = _cam.ScreenPointToRay(screenPosition);
			_xy.Raycast(_ray, out _distance);
			return _ray.GetPoint(_distance);
		}
	}
}
