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
			this.progressor.OnValueUpdated.AddListener((v) =>
			{
			});
		}

		private void Update()
		{
			this.progressor.SetMinValue(this.minValue);
			this.progressor.SetMaxValue(this.maxValue);
			this.progressor.SetValue(this.value);
		}

		[ContextMenu(nameof(LogSafeArea))]
		public void LogSafeArea()
		{
		}
	}
}
