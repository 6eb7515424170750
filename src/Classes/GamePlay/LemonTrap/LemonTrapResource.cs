/*
 * Holds the LemonTrap mode's trap table, intro text and trap prefabs as an editor-created asset,
 * and picks how many prefabs are in play from the saved difficulty.
 */
using LemonTrap.GameDataTable;
using System.Collections.Generic;
using UnityEngine;

namespace LemonTrap
{
	[CreateAssetMenu(menuName = "LemonTrap/LemonTrapResource")]
	public class LemonTrapResource : ScriptableObject
	{
		[SerializeField]
		private LemonTrapTable lemonTrapTable;

		[SerializeField]
		private string introduceText;

		[SerializeField]
		private GameObject[] trapPrefab;

		public LemonTrapTable LemonTrapsTable
		{
			get
			{
				return lemonTrapTable;
			}
		}

		public string IntroduceText
		{
			get
			{
				return introduceText;
			}
		}

		public GameObject[] TrapPrefab
		{
			get
			{
				return trapPrefab;
			}
		}

		public List<GameObject> TrapListCurrentDifficult()
		{
			// Difficulty d unlocks the first d+1 prefabs: difficulty 0 gives one prefab, and
			// difficulty 5 with three prefabs gives all three because Min caps the count at the
			// array length.
			return new List<GameObject>(trapPrefab).GetRange(0, Mathf.Min(trapPrefab.Length, LemonTrapDI.GetCurrentDifficult() + 1));
		}
	}
}
