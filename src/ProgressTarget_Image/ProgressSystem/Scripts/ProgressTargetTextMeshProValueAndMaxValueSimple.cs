/*
 * Shows a progressor's value and maximum as TextMeshPro text, filling a two-slot format string
 * each time UpdateTarget runs.
 */
using TMPro;
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
	[AddComponentMenu("VelvaLin/UI/ProgressSystem/ProgressTargetTextMeshProValueAndMaxValueSimple")]
	public class ProgressTargetTextMeshProValueAndMaxValueSimple : ProgressTarget
	{
		public TargetValue targetValue;
		[Tooltip("0 = {0},\n1 = {1}")]
		public string textFormat = "{0} / {1}";
		[SerializeField] protected TMP_Text textMeshPro;

		public override void UpdateTarget(Progressor progressor)
		{
			float value = this.targetValue == TargetValue.Value ? progressor.Value : progressor.AnimateValue;
			float maxValue = progressor.MaxValue;

			// The chosen value goes into {0} and the maximum into {1}, so with the default format
			// a value of 50 and MaxValue of 100 give "50 / 100".
			string text = string.Format(this.textFormat, value, maxValue);
			this.textMeshPro.text = text;
		}

		protected override void Reset()
		{
			this.min = 0;
			this.max = 100;
			this.textMeshPro = GetComponent<TMP_Text>();
		}

		public enum TargetValue
		{
			Value,
			AnimateValue,
		}
	}
}
