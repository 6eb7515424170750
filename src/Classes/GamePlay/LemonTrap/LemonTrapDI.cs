/*
 * Stores the LemonTrap mode's progress (first-play flag, wave, difficulty, trap speed and a
 * continue flag) as keyed values in a single save-game node, which is fetched again on every
 * access. Advancing the wave also advances the difficulty, and a wave reset puts the wave back to
 * 1 and the difficulty to 0. Three keys are constants and three are assigned in the static
 * constructor, which runs before any member is used.
 */
using DataSystem;
using VelvaLin.SaveGameSystem;

namespace LemonTrap
{
	public static class LemonTrapDI
	{
		private const string lemonTrapMode_key = "lemonTrapMode";

		private const string waveData_key = "waveData_key";

		private const string speedUp_key = "speedUp";

		private static string continueGame_key;

		private static string difficultData_key;

		private static string checkFirstPlay_key;

		private static SGNode LemonTrapDataNode
		{
			get
			{
				return SaveGame.GetNode(lemonTrapMode_key);
			}
		}

		/// <summary>
		/// Reads true until something stores a value, so a fresh save counts as a first play.
		/// </summary>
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

		public static int GetCurrentDifficult()
		{
			return LemonTrapDataNode.Get<int>(difficultData_key, 0);
		}

		public static void UpDifficultData(bool reset = false)
		{
			LemonTrapDataNode.Set(difficultData_key, reset ? 0 : GetCurrentDifficult() + 1);
		}

		public static int GetCurrentWave()
		{
			return LemonTrapDataNode.Get<int>(waveData_key, 1);
		}

		public static void UpWaveData(bool reset = false)
		{
			// Wave and difficulty move together: wave 3 with difficulty 2 becomes wave 4 with
			// difficulty 3, and a reset gives wave 1 with difficulty 0.
			LemonTrapDataNode.Set(waveData_key, reset ? 1 : GetCurrentWave() + 1);
			UpDifficultData(reset);
		}

		public static float TrapSpeed()
		{
			return LemonTrapDataNode.Get<float>(speedUp_key, 0f);
		}

		public static void TrapSpeedUp(bool reset = false)
		{
			// Each call adds one to the stored speed, starting from 0 when nothing is stored.
			LemonTrapDataNode.Set(speedUp_key, reset ? 0f : TrapSpeed() + 1f);
		}

		public static void SetTrapSpeed(int time)
		{
			// Overwrites the value that TrapSpeedUp increments, so later speed-ups count from this
			// value.
			LemonTrapDataNode.Set(speedUp_key, (float)time);
		}

		public static bool CheckContinueGame()
		{
			return LemonTrapDataNode.Get<bool>(continueGame_key, false);
		}

		public static void SetContinueGame(bool value)
		{
			LemonTrapDataNode.Set(continueGame_key, value);
		}

		static LemonTrapDI()
		{
			continueGame_key = "continueGame";
			difficultData_key = "difficultData";
			checkFirstPlay_key = "CheckFirstPlay";
		}
	}
}
