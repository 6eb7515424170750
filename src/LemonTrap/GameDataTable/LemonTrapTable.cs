using VelvaLin.DataTableSystem.SoTableSystem;
using UnityEngine;

namespace LemonTrap.GameDataTable
{
	[CreateAssetMenu(menuName = "DataTable/LemonTrap")]
	public class LemonTrapTable : SoTableOneId<LemonTrapTable, LemonTrapRow, int>
	{
		/// <summary>The row id played from level 1, from level 6 and from level 9.</summary>
		public int[] trapLevels;

		protected override string MainPath => null;
		protected override int GetRowId(LemonTrapRow row)
		{
			return row.TrapId;
		}
	}
}
