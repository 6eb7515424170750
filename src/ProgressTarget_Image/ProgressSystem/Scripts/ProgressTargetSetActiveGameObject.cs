/*
 * Activates every listed GameObject once the selected progress reaches 1 and deactivates them
 * below that.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
	[AddComponentMenu("VelvaLin/UI/ProgressSystem/ProgressTargetSetActiveGameObject")]
	public class ProgressTargetSetActiveGameObject : ProgressTarget
	{
		public TargetProgress targetProgress;
		public List<GameObject> listGameObject;

		public override void UpdateTarget(Progressor progressor)
		{
			float normalizedValue = TargetProgressUtil.GetTargetProgress(progressor, this.targetProgress);

			// The threshold is inclusive, so 1 activates the objects and 0.999 keeps them off.
			bool isActive = normalizedValue >= 1;

			int totalGameObjects = this.listGameObject.Count;

			for (int i = 0; i < totalGameObjects; i++)
			{
				GameObject go = this.listGameObject[i];
				go.SetActive(isActive);
			}
		}
	}
}
