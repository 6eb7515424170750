using VelvaLin.RxSystem;

namespace CheatSystem
{
	public static class CheatDI
	{
		public static readonly Subject<bool> onCheatStateChanged = new Subject<bool>(false);
		public static bool cheatEnabled = false;
		
		public static bool cheatUiInGame_IsOn = true;
		public static bool cheatUiInGame_Content_IsOn = true;
		public static bool cheatUiInGame_Content_IsVisible = false;
		
		
		public static bool? hideGameUI;
	}
}
