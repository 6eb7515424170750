/*
 * Asks the pool system at startup to preload ten objects into each of two named pools.
 */
using UnityEngine;

namespace VelvaLin.PoolSystem.Demo
{
	public class TestPoolSystem : MonoBehaviour
	{
		private void Start()
		{
			PoolSystem.PreloadWaitToken(PoolId.NORMAL, PoolName.ENEMY, 10, false);
			PoolSystem.PreloadWaitToken(PoolId.SKILL, PoolName.CLOUD, 10, false);
		}
	}
}
