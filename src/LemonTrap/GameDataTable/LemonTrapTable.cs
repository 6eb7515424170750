using VelvaLin.DataTableSystem.SoTableSystem;
using UnityEngine;

namespace LemonTrap.GameDataTable
{
	[CreateAssetMenu(menuName = "DataTable/LemonTrap")]
	public class LemonTrapTable : SoTableOneId<LemonTrapTable, LemonTrapRow, int>
	{
		protected override string MainPath => null;
		protected override int GetRowId(LemonTrapRow row)
		{
			return row.TrapId;
		}
	}
}
