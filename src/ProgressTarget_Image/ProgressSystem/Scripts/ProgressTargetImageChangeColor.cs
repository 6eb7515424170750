/*
 * Tints every listed Image with a single colour blended between emptyColor and fillColor by the
 * progressor's selected progress value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI.ProgressSystem
{
	[AddComponentMenu("VelvaLin/UI/ProgressSystem/ProgressTargetImageChangeColor")]
	public class ProgressTargetImageChangeColor : ProgressTarget
	{
		public TargetProgress targetProgress;
		public Color emptyColor = new Color(1, 0, 0, 0.5f);
		public Color fillColor = new Color(0, 1, 0, 1);
		[SerializeField] private List<Image> listImage;

		public override void UpdateTarget(Progressor progressor)
		{
			float normalizedValue = TargetProgressUtil.GetTargetProgress(progressor, this.targetProgress);

			// Color.Lerp clamps the blend factor to 0..1. Example: at 0.5 with the defaults, the
			// colour is (0.5, 0.5, 0, 0.75).
			Color color = Color.Lerp(this.emptyColor, this.fillColor, normalizedValue);

			int totalImages = this.listImage.Count;

			// All images get the same colour, and an empty list changes nothing.
			for (int i = 0; i < totalImages; i++)
			{
				Image image = this.listImage[i];
				image.color = color;
			}
		}
	}
}
