/*
 * Helpers for cheat UI: fading a GameObject through its CanvasGroup and reading nullable bools.
 */
using UnityEngine;

namespace CheatSystem
{
	public static class CheatUtility
	{
		public static void SetFadeUI(GameObject ui, float fade)
		{
			// A CanvasGroup is added when missing, so the alpha can be set on any object.
			if (ui.GetComponent<CanvasGroup>() == null)
				ui.AddComponent<CanvasGroup>();

			var canvasGroup = ui.GetComponent<CanvasGroup>();

			canvasGroup.alpha = fade;
		}

		public static bool GetNullableBoolValue(bool? v)
		{
			return v == null ? false : (bool)v;
		}
		
		public static bool ReverseNullableBoolValue(bool? v)
		{
			// True only when v is false; null gives false.
			return v != null && !(bool) v;
		}
	}
}
