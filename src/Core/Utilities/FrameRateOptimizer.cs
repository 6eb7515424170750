using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.Utilities
{
	public static class FrameRateOptimizer
	{
		private static List<int> listRefreshRate = new List<int>() { 30, 40, 45, 50, 60, 90, 100, 120, 144, 165, 240, 360 };
		
		public static void Optimize()
		{
			Screen.SetResolution(720, 1280, true);
			Application.targetFrameRate = CalculateAppropriateFrameRate();
		}
		
		private static int CalculateAppropriateFrameRate()
		{
			var resolutions = Screen.resolutions;
			int refreshRate = resolutions[resolutions.Length - 1].refreshRate; // Suggested frame rate is the maximum frame rate of the mobile device
			
			// Find the closest frame rate to `listRefreshRate`
			int index = -1;
			// Picks the highest listed rate not above the device rate, e.g. 75 Hz gives 60.
			for (int i = listRefreshRate.Count - 1; i >= 0; i--)
			{
				if (listRefreshRate[i] <= refreshRate)
				{
					index = i;
					break;
				}
			}
			// A device rate below 30 falls back to 30, the lowest listed rate.
			index = index < 0 ? 0 : index; // Prevent index from being out of range

			return listRefreshRate[index]; // Get the appropriate frame rate
		}
	}
}
