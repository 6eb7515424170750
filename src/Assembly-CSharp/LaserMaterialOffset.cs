/*
 * Scrolls the laser texture sideways every frame while use is set.
 */
using UnityEngine;

public class LaserMaterialOffset : MonoBehaviour
{
	[SerializeField]
	private LineRenderer laser;

	[SerializeField]
	private float offsetSpeed;

	[SerializeField]
	private bool use;

	private float laserTextureOffset;

	private void Update()
	{
		if (!use)
		{
			return;
		}
		// Moves offsetSpeed units per second, e.g. speed 2 at 60 fps gives about -0.033 per frame.
		laserTextureOffset -= Time.deltaTime * offsetSpeed;
		laser.material.mainTextureOffset = new Vector2(laserTextureOffset, 0f);
	}
}
