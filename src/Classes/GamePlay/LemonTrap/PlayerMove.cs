using System.Collections;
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
				return false;
			}
		}

		// Token: 0x0600112D RID: 4397 RVA: 0x00070694C Offset: 0x70694C VA: 0x70694C
		private void Awake()
		{
		}

		// Token: 0x0600112E RID: 4398 RVA: 0x0007069F0 Offset: 0x7069F0 VA: 0x7069F0
		protected void OnEnable()
		{
		}

		// Token: 0x0600112F RID: 4399 RVA: 0x000706A1C Offset: 0x706A1C VA: 0x706A1C
		private IEnumerator DelayGetRangeMove()
		{
			return null;
		}

		// Token: 0x06001130 RID: 4400 RVA: 0x000706A94 Offset: 0x706A94 VA: 0x706A94
		private void Update()
		{
		}

		// Token: 0x06001131 RID: 4401 RVA: 0x000706D1C Offset: 0x706D1C VA: 0x706D1C
		private Vector3 GetMousePosition()
		{
			return default(Vector3);
		}

		// Token: 0x06001132 RID: 4402 RVA: 0x000706D70 Offset: 0x706D70 VA: 0x706D70
		public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition)
		{
			return default(Vector3);
		}
	}
}
