/*
 * Demo component holding serialized references to two windows and a RectTransform, whose Awake
 * starts a coroutine that only waits two frames.
 */
using System.Collections;
using UnityEngine;

namespace VelvaLin.WindowSystem.Demo
{
	public class TestWindowSystem : MonoBehaviour
	{
		[SerializeField] private Window popupA;
		[SerializeField] private Window popupB;

		[SerializeField] private RectTransform rectTransform;

		private void Awake()
		{
			StartCoroutine(ExactlyStart());
		}

		private void Start()
		{
		}

		private IEnumerator ExactlyStart()
		{
			yield return null;
			yield return null;
		}

		private void Update()
		{
		}
	}
}
