using UnityEngine;
using VelvaLin.PoolSystem;

namespace Lemon
{
    /// <summary>The mini-games' shortcuts to VelvaLin.PoolSystem: spawn a prefab from its pool, despawn back to it.</summary>
    public static class PoolExtensions
    {
        public static GameObject Spawn(this GameObject prefab, Transform parent = null, bool worldPositionStays = false)
        {
            return PoolSystem.GetPool(prefab).Spawn(parent, worldPositionStays);
        }

        public static void Despawn(this GameObject obj)
        {
            PoolSystem.Despawn(obj);
        }

        public static void Despawn(this Component component)
        {
            PoolSystem.Despawn(component.gameObject);
        }

        public static Pool FindPool(string name)
        {
            return PoolSystem.FindPool(name);
        }
    }
}
