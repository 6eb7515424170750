/*
 * Demo component that, on each click of the collect button, adds EmissionCount cells to the effect
 * UI. Every cell uses the same game-item view and an empty JSON object as its data, and each
 * cell's value callback adds that value into a running total.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI.EmissionAndFlyEffectSystem.Demo
{
	public class TestEmissionAndFlyEffect : MonoBehaviour
	{
		[SerializeField] private EmissionAndFlyEffectUI emissionAndFlyEffectUI;
		[SerializeField] private GameItemEmissionAndFlyEffectUI gameItemEmissionAndFlyEffectUI;
		[SerializeField] private Button buttonCollect;
		[SerializeField] private RectTransform destFlyPoint;

		private void Awake()
		{
			// Init runs in Awake before the click listener is attached, so the fly destination is
			// set before any click can reach AddCell.
			this.emissionAndFlyEffectUI.Init(this.destFlyPoint);
			this.buttonCollect.onClick.AddListener(this.Button_OnClick);
		}

		private void Button_OnClick()
		{
			string gameItemData = "{}";
			long total = 0;

			for (int i = 0; i < this.emissionAndFlyEffectUI.EmissionCount; i++)
			{
				this.emissionAndFlyEffectUI.AddCell(
					this.gameItemEmissionAndFlyEffectUI,
					gameItemData,
					(long cellValue) =>
					{
						// The callback captures total, which starts at 0 on each click, so sums
						// never carry over between clicks.
						total += cellValue;
					},
					() =>
					{
					});
			}
		}
	}
}
