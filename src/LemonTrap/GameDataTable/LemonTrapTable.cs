using Common.UI;
using VelvaLin.DataTableSystem.SoTableSystem;
using VelvaLin.MathSystem;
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
