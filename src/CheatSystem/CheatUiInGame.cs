/*
 * Drives an in-game cheat overlay and the visibility of the game UI, keeping their state in
 * CheatDI fields. Awake registers the singleton, makes sure CanvasGroups exist, fades the root out
 * and wires both buttons. Start subscribes so every onCheatStateChanged publish reruns UpdateUI,
 * and it reapplies the stored hide flag. The on/off button publishes its change, while the
 * show/hide button refreshes only locally.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.RxSystem;

namespace CheatSystem
{
	public class CheatUiInGame : MonoBehaviour
	{
		[SerializeField] private GameObject root;
		[SerializeField] private GameObject cheatContent;
		
		[SerializeField] private Button buttonOnOff;
		[SerializeField] private Button buttonShowHide;
		[SerializeField] private GameObject gameUI;

		private CanvasGroup rootCanvasGroup;
		private Disposable cheatStateSubscription;

		public static CheatUiInGame Instance { get; private set; }

		/// <summary>Whether the mode's game UI shows (the cheat hides it until shown again).</summary>
		public bool IsVisible => !CheatUtility.GetNullableBoolValue(CheatDI.hideGameUI);
		
		private void Awake()
		{
			Instance = this;
			rootCanvasGroup = GetOrAddCanvasGroup(root);
			GetOrAddCanvasGroup(cheatContent);
			
			CheatUtility.SetFadeUI(root, 0f);
			CheatUtility.SetFadeUI(cheatContent, 1f);

			buttonOnOff.onClick.AddListener(ButtonOnOff_OnClick);
			buttonShowHide.onClick.AddListener(ButtonShowHide_OnClick);
		}

		private void Start()
		{
			// The subscription is disposed in OnDestroy, so a later publish does not call UpdateUI
			// on a destroyed object.
			cheatStateSubscription = CheatDI.onCheatStateChanged.Subscribe(_ => UpdateUI());
			// Brings the gameUI fade in line with whatever CheatDI.hideGameUI already holds.
			SetGameUIVisible(IsVisible);
		}

		private void OnDestroy()
		{
			cheatStateSubscription?.Dispose();
		}

		/// <summary>Shows or hides the mode's game UI.</summary>
		public void SetGameUIVisible(bool visible)
		{
			CheatDI.hideGameUI = !visible;
			CheatUtility.SetFadeUI(gameUI, visible ? 1f : 0f);
		}

		private CanvasGroup GetOrAddCanvasGroup(GameObject obj)
		{
			var canvasGroup = obj.GetComponent<CanvasGroup>();
			if (canvasGroup == null)
				canvasGroup = obj.AddComponent<CanvasGroup>();

			return canvasGroup;
		}

		public void UpdateUI()
		{
			buttonOnOff.gameObject.SetActive(CheatDI.cheatEnabled && CheatDI.cheatUiInGame_IsOn);
			rootCanvasGroup.alpha = CheatDI.cheatUiInGame_Content_IsVisible ? 1f : 0f;
		}

		private void ButtonOnOff_OnClick()
		{
			CheatDI.cheatUiInGame_IsOn = !CheatDI.cheatUiInGame_IsOn;
			CheatDI.onCheatStateChanged.Publish(CheatDI.cheatUiInGame_IsOn);
		}

		private void ButtonShowHide_OnClick()
		{
			CheatDI.cheatUiInGame_Content_IsVisible = !CheatDI.cheatUiInGame_Content_IsVisible;
			// Refreshes directly instead of publishing, so onCheatStateChanged subscribers are not
			// told about this change.
			UpdateUI();
		}
	}
}
