using TMPro;
using UnityEngine;

namespace CheatSystem
{
	
	public class ButtonCheat_UnlockAllTomatoLevel : ButtonCheatBase
	{
		
		protected override void Button_OnClick()
		{
			Debug.Log("---Click on ButtonCheat_UnlockAllTomatoLevel---");

			UnlockAllLevel_FeedingMode();
			UnlockAllLevel_CrazyMode();
			UnlockAllLevel_JigsawMode();
		}

		private void UnlockAllLevel_FeedingMode()
		{
			int totalLevel = CutTheRope_TomatoFeedingMode.LevelManager.Instance.TotalLevel;
			for (int i = 0; i < totalLevel; i++)
			{
				CutTheRope_TomatoFeedingMode.SaveData.PlayerSaveData.UnlockLevel(i);
			}
		}

		private void UnlockAllLevel_CrazyMode()
		{
			
		}

		private void UnlockAllLevel_JigsawMode()
		{
			int totalLevel = CutTheRope_TomatoJigsawMode.LevelManager.Instance.TotalLevel;
			for (int i = 0; i < totalLevel; i++)
			{
				CutTheRope_TomatoJigsawMode.SaveData.PlayerSaveData.UnlockLevel(i);
			}
		}
	}
}
