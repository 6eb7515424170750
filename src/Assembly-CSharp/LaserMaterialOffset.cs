using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x200001B")]
public class LaserMaterialOffset : MonoBehaviour
{
	[Token(Token = "0x400001E")]
	[SerializeField]
	private LineRenderer laser;

	[Token(Token = "0x400001F")]
	[SerializeField]
	private float offsetSpeed;

	[Token(Token = "0x4000020")]
	[SerializeField]
	private bool use;

	[Token(Token = "0x4000021")]
	private float laserTextureOffset;

	[Token(Token = "0x6000074")]
	private void Update()
	{
		if (!use)
		{
			return;
		}
		laserTextureOffset -= Time.deltaTime * offsetSpeed;
		laser.material.mainTextureOffset = new Vector2(laserTextureOffset, 0f);
	}
}
