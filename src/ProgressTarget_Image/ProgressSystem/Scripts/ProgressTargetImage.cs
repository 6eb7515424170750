/*
 * Drives an Image's fillAmount from a progressor. The selected progress value is mapped into
 * min..max and then expressed as a fraction of max.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI.ProgressSystem
{
	[AddComponentMenu("VelvaLin/UI/ProgressSystem/ProgressTargetImage")]
	public class ProgressTargetImage : ProgressTarget
	{
		public TargetProgress targetProgress;
		public Image image;

		public override void UpdateTarget(Progressor progressor)
		{
			float normalizedValue = TargetProgressUtil.GetTargetProgress(progressor, this.targetProgress);

			// Mathf.Lerp clamps t to 0..1, and the divisor equals max. Example: min 20, max 100,
			// progress 0.5 gives 60 / 100 = 0.6.
			float amount =
				Mathf.Lerp(this.min, this.max, normalizedValue) /
				Mathf.Lerp(this.min, this.max, 1);
			// The clamp keeps fillAmount within 0..1 even when min or max push the ratio outside
			// it.
			amount = Mathf.Clamp(amount, 0, 1);
			this.image.fillAmount = amount;
		}

		protected override void Reset()
		{
			this.targetProgress = TargetProgress.Progress;
			this.min = 0;
			this.max = 100;
		}
	}
}
