/*
 * Swaps every listed Image between emptySprite and fillSprite depending on whether the
 * progressor's selected progress has reached full.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI.ProgressSystem
{
	[AddComponentMenu("VelvaLin/UI/ProgressSystem/ProgressTargetImageChangeSprite")]
	public class ProgressTargetImageChangeSprite : ProgressTarget
	{
		public TargetProgress targetProgress;
		public Sprite emptySprite;
		public Sprite fillSprite;
		[SerializeField] private List<Image> listImage;

		public override void UpdateTarget(Progressor progressor)
		{
			float normalizedValue = TargetProgressUtil.GetTargetProgress(progressor, this.targetProgress);

			// Only a value of 1 or more selects fillSprite. For example, 0.99 still shows
			// emptySprite, so there is no partial stage.
			bool isUseFillSprite = normalizedValue >= 1;

			int totalImages = this.listImage.Count;

			// Each image gets the same sprite on every update, even if it already shows it.
			for (int i = 0; i < totalImages; i++)
			{
				Image image = this.listImage[i];
				image.sprite = isUseFillSprite ? this.fillSprite : this.emptySprite;
			}
		}
	}
}
