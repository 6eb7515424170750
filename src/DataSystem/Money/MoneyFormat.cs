using System.Globalization;
using UnityEngine;

namespace DataSystem.Money
{
	public static class MoneyFormat
	{
		/// <summary>The amount with thousands separators; from a million up, short with a suffix (1.5M, 2B).</summary>
		public static string Format(decimal amount)
		{
			if (amount >= 1000000000m)
				return (decimal.Floor(amount / 100000000m) / 10m).ToString("0.#", CultureInfo.InvariantCulture) + "B";
			if (amount >= 1000000m)
				return (decimal.Floor(amount / 100000m) / 10m).ToString("0.#", CultureInfo.InvariantCulture) + "M";
			// Rounds half to even, so 1234.5 gives "1,234". Negative amounts always land here.
			return decimal.Round(amount).ToString("#,0", CultureInfo.InvariantCulture);
		}
	}
}
