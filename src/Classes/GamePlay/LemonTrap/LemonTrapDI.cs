using DataSystem;
using VelvaLin.SaveGameSystem;

namespace LemonTrap
{
	// Token: 0x02000327 RID: 807
	public static class LemonTrapDI
	{
		// Token: 0x04000A23 RID: 2595
		private const string lemonTrapMode_key = "lemonTrapMode";

		// Token: 0x04000A24 RID: 2596
		private const string waveData_key = "waveData_key";

		// Token: 0x04000A25 RID: 2597
		private const string speedUp_key = "speedUp";

		// Token: 0x04000A26 RID: 2598
		private static string continueGame_key;

		// Token: 0x04000A27 RID: 2599
		private static string difficultData_key;

		// Token: 0x04000A28 RID: 2600
		private static string checkFirstPlay_key;

		// Token: 0x1700021C RID: 540
		// (get) Token: 0x06001109 RID: 4361 RVA: 0x00078EDD8 Offset: 0x78EDD8 VA: 0x78EDD8
		private static SGNode LemonTrapDataNode
		{
			get
			{
				return SaveGame.GetNode(lemonTrapMode_key);
			}
		}

		// Token: 0x1700021D RID: 541
		// (get) Token: 0x0600110A RID: 4362 RVA: 0x00078EE5C Offset: 0x78EE5C VA: 0x78EE5C
		// (set) Token: 0x0600110B RID: 4363 RVA: 0x00078EEE0 Offset: 0x78EEE0 VA: 0x78EEE0
		public static bool FirstPlay
		{
			get
			{
				return LemonTrapDataNode.Get<bool>(checkFirstPlay_key, true);
			}
			set
			{
				LemonTrapDataNode.Set(checkFirstPlay_key, value);
			}
		}

		// Token: 0x0600110C RID: 4364 RVA: 0x00078EF68 Offset: 0x78EF68 VA: 0x78EF68
		public static int GetCurrentDifficult()
		{
			return LemonTrapDataNode.Get<int>(difficultData_key, 0);
		}

		// Token: 0x0600110D RID: 4365 RVA: 0x00078EFEC Offset: 0x78EFEC VA: 0x78EFEC
		public static void UpDifficultData(bool reset = false)
		{
			LemonTrapDataNode.Set(difficultData_key, reset ? 0 : GetCurrentDifficult() + 1);
		}

		// Token: 0x0600110E RID: 4366 RVA: 0x00078F0BC Offset: 0x78F0BC VA: 0x78F0BC
		public static int GetCurrentWave()
		{
			return LemonTrapDataNode.Get<int>(waveData_key, 1);
		}

		// Token: 0x0600110F RID: 4367 RVA: 0x00078F14C Offset: 0x78F14C VA: 0x78F14C
		public static void UpWaveData(bool reset = false)
		{
			LemonTrapDataNode.Set(waveData_key, reset ? 1 : GetCurrentWave() + 1);
			UpDifficultData(reset);
		}

		// Token: 0x06001110 RID: 4368 RVA: 0x00078F228 Offset: 0x78F228 VA: 0x78F228
		public static float TrapSpeed()
		{
			return LemonTrapDataNode.Get<float>(speedUp_key, 0f);
		}

		// Token: 0x06001111 RID: 4369 RVA: 0x00078F2B8 Offset: 0x78F2B8 VA: 0x78F2B8
		public static void TrapSpeedUp(bool reset = false)
		{
			LemonTrapDataNode.Set(speedUp_key, reset ? 0f : TrapSpeed() + 1f);
		}

		// Token: 0x06001112 RID: 4370 RVA: 0x00078F39C Offset: 0x78F39C VA: 0x78F39C
		public static void SetTrapSpeed(int time)
		{
			LemonTrapDataNode.Set(speedUp_key, (float)time);
		}

		// Token: 0x06001113 RID: 4371 RVA: 0x00078F470 Offset: 0x78F470 VA: 0x78F470
		public static bool CheckContinueGame()
		{
			return LemonTrapDataNode.Get<bool>(continueGame_key, false);
		}

		// Token: 0x06001114 RID: 4372 RVA: 0x00078F4F4 Offset: 0x78F4F4 VA: 0x78F4F4
		public static void SetContinueGame(bool value)
		{
			LemonTrapDataNode.Set(continueGame_key, value);
		}

		// Token: 0x06001115 RID: 4373 RVA: 0x00078F5AC Offset: 0x78F5AC VA: 0x78F5AC
		static LemonTrapDI()
		{
			continueGame_key = "continueGame";
			difficultData_key = "difficultData";
			checkFirstPlay_key = "CheckFirstPlay";
		}
	}
}
