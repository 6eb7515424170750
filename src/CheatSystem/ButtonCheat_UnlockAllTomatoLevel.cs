/*
 * Cheat button that raises the saved unlock progress of the tomato modes: the feeding mode's
 * LEVEL_UNLOCKED and every jigsaw level listed in the level config.
 */
using TMPro;
using TomatoFeeding;
using TomatoJigsaw;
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
			int totalLevel = TomatoFeedingModeDI.LIST_LEVELS.Count;
			for (int i = 0; i < totalLevel; i++)
			{
				// After the loop LEVEL_UNLOCKED is max(old, count - 1), so with 10 levels it
				// becomes at least 9; an empty list leaves it unchanged.
				TomatoFeedingModeDI.LEVEL_UNLOCKED = Mathf.Max(TomatoFeedingModeDI.LEVEL_UNLOCKED, i);
			}
		}

		private void UnlockAllLevel_CrazyMode()
		{
			
		}

		private void UnlockAllLevel_JigsawMode()
		{
			int totalLevel = Resources.Load<JigsawLevelConfig>("TomatoJigsaw/JigsawLevels").levels.Count;
			for (int i = 0; i < totalLevel; i++)
			{
				// Jigsaw levels are numbered from 1 here, so config index 0 unlocks level 1.
				Player.Level.UnlockLevel("tomato_jigsaw_mode", i + 1);
			}
		}
	}
}
