/*
 * Writes a progressor value into a TMP_Text as a rounded integer. The value is scaled to a 0..1
 * fraction of max and multiplied by multiplier before it is formatted.
 */
using TMPro;
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
	[AddComponentMenu("VelvaLin/UI/ProgressSystem/ProgressTargetTextMeshPro")]
	public class ProgressTargetTextMeshPro : ProgressTarget
	{
		public TargetVariable targetVariable;
		public float multiplier = 10;
		public string textFormat = "Value = {0}";
		[SerializeField] protected TMP_Text textMeshPro;

		public override void UpdateTarget(Progressor progressor)
		{
			// This overload is selected by a TargetVariable rather than a TargetProgress.
			float normalizedValue = TargetProgressUtil.GetTargetProgress(progressor, this.targetVariable);

			// Example: min 0, max 100, value 0.57 gives 57 / 100 = 0.57.
			float amount =
				Mathf.Lerp(this.min, this.max, normalizedValue) /
				Mathf.Lerp(this.min, this.max, 1);
			amount = Mathf.Clamp(amount, 0, 1);

			// With multiplier 10, 0.57 becomes 5.7, which rounds to 6 and shows as "Value = 6".
			int intValue = Mathf.RoundToInt(amount * this.multiplier);
			string text = string.Format(this.textFormat, intValue);
			this.textMeshPro.text = text;
		}

		protected override void Reset()
		{
			this.targetVariable = TargetVariable.Value;
			this.min = 0;
			this.max = 100;
			// Reset picks up a TMP_Text from the same GameObject.
			this.textMeshPro = GetComponent<TMP_Text>();
		}
	}
}
