/*
 * Each frame, while the sprite is enabled and visible, scales it so that its top bound reaches the
 * main camera's orthographic half-height.
 */
using UnityEngine;

namespace UI { 
public class FitHeightInScreen : MonoBehaviour {
	[SerializeField] private SpriteRenderer spriteRenderer;


	// Update is called once per frame
	void Update () {
		if (spriteRenderer && spriteRenderer.enabled && spriteRenderer.isVisible) {
			// Reset first so the multiply below does not compound over frames. For example,
			// orthographicSize 5 and a bounds max y of 2.5 give a scale of 2.
			spriteRenderer.transform.localScale = Vector3.one;
			var maxBound = spriteRenderer.sprite.bounds.max;
			var scaleValue = Camera.main.orthographicSize / maxBound.y;
			spriteRenderer.transform.localScale *= scaleValue;
		}
	}
}
}
