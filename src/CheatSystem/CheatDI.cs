/*
 * Shared static cheat state: a persisted enabled flag, in-game cheat UI switches, and a Subject
 * that receives a publish on each set of IsEnableCheatUiInGame.
 */
using VelvaLin.RxSystem;

namespace CheatSystem
{
	public static class CheatDI
	{
		public static readonly Subject<bool> onCheatStateChanged = new Subject<bool>(false);
		/// <summary>
		/// Not cached: every read loads and every write saves through CheatSave.
		/// </summary>
		public static bool cheatEnabled
		{
			get => CheatSave.LoadEnabledCheat();
			set => CheatSave.SaveEnabledCheat(value);
		}
		
		public static bool cheatUiInGame_IsOn = true;

		/// <summary>The in-game cheat UI's on/off; a change is published to it.</summary>
		public static bool IsEnableCheatUiInGame
		{
			get => cheatUiInGame_IsOn;
			set
			{
				cheatUiInGame_IsOn = value;
				onCheatStateChanged.Publish(value);
			}
		}

		public static bool cheatUiInGame_Content_IsOn = true;
		public static bool cheatUiInGame_Content_IsVisible = false;
		
		
		public static bool? hideGameUI;
	}
}
