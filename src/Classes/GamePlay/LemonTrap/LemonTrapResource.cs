using LemonTrap.GameDataTable;
using System.Collections.Generic;
using UnityEngine;

namespace LemonTrap
{
	// Token: 0x0200032B RID: 811
	[CreateAssetMenu(menuName = "LemonTrap/LemonTrapResource")]
	public class LemonTrapResource : ScriptableObject
	{
		// Token: 0x04000A37 RID: 2615
		[SerializeField]
		private LemonTrapTable lemonTrapTable;

		// Token: 0x04000A38 RID: 2616
		[SerializeField]
		private string introduceText;

		// Token: 0x04000A39 RID: 2617
		[SerializeField]
		private GameObject[] trapPrefab;

		// Token: 0x1700021E RID: 542
		// (get) Token: 0x06001116 RID: 4374 RVA: 0x000790894 Offset: 0x790894 VA: 0x790894
		public LemonTrapTable LemonTrapsTable
		{
			get
			{
				return lemonTrapTable;
			}
		}

		// Token: 0x1700021F RID: 543
		// (get) Token: 0x06001117 RID: 4375 RVA: 0x00079089C Offset: 0x79089C VA: 0x79089C
		public string IntroduceText
		{
			get
			{
				return introduceText;
			}
		}

		// Token: 0x17000220 RID: 544
		// (get) Token: 0x06001118 RID: 4376 RVA: 0x0007908A4 Offset: 0x7908A4 VA: 0x7908A4
		public GameObject[] TrapPrefab
		{
			get
			{
				return trapPrefab;
			}
		}

		// Token: 0x06001119 RID: 4377 RVA: 0x0007908AC Offset: 0x7908AC VA: 0x7908AC
		public List<GameObject> TrapListCurrentDifficult()
		{
			return new List<GameObject>(trapPrefab).GetRange(0, Mathf.Min(trapPrefab.Length, LemonTrapDI.GetCurrentDifficult() + 1));
		}
	}
}
