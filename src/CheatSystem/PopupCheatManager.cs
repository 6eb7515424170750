/*
 * Window component for the cheat manager popup, holding a serialized Window; PopupEnableCheat
 * opens it.
 */
using VelvaLin.WindowSystem;
using UnityEngine;
using UnityEngine.UI;

namespace CheatSystem
{
	
	public class PopupCheatManager : MonoBehaviour
	{
		[SerializeField] private VelvaLin.WindowSystem.Window window;
		
		private void Awake()
		{
			
		}
	}
}
