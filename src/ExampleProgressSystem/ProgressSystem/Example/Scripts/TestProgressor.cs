/*
 * Copies the inspector fields minValue, maxValue and value into the assigned Progressor every
 * frame, so edits made in the inspector while playing drive it directly.
 */
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem.Example
{
	public class TestProgressor : MonoBehaviour
	{
		public float minValue = 0;
		public float maxValue = 100;
		public float value = 50;
		public Progressor progressor;

		private void Awake()
		{
			this.progressor.onValueChanged.AddListener((v) =>
			{
			});
		}

		private void Update()
		{
			this.progressor.MinValue = this.minValue;
			this.progressor.MaxValue = this.maxValue;
			this.progressor.Value = this.value;
		}

		[ContextMenu(nameof(LogSafeArea))]
		public void LogSafeArea()
		{
		}
	}
}
