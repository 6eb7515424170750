using VelvaLin.SaveGameSystem;

namespace CheatSystem
{
	/// <summary>Whether the cheats are enabled, kept in the save tree (node "cheat").</summary>
	public static class CheatSave
	{
		private static SGNode Node => SG.root["cheat"];

		public static void SaveEnabledCheat(bool enabled)
		{
			Node.Set("enabled", enabled);
		}

		public static bool LoadEnabledCheat()
		{
			return Node.Get("enabled", false);
		}
	}
}
