using UnityEngine;

namespace DataSystem.Money
{
	// Token: 0x02000325 RID: 805
	public static class MoneyFormat
	{
		// Token: 0x06001101 RID: 4353 RVA: 0x000799864 Offset: 0x799864 VA: 0x799864
		public static string Format(decimal amount)
		{
			return null;
		}
	}
}
