using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.PoolSystem
{
    public enum PoolId
    {
        NORMAL,
        SKILL
    }

    public enum PoolName
    {
        ENEMY,
        CLOUD
    }

    /// <summary>The pools of prefab instances, grouped under one object per PoolId; a named prefab is found at Resources "Pool/&lt;name&gt;".</summary>
    public static class PoolSystem
    {
        /// <summary>
        /// pools is keyed by pool name, groups holds one parent object per PoolId, and owners maps
        /// each instance to its pool for Despawn.
        /// </summary>
        private static readonly Dictionary<string, Pool> pools = new Dictionary<string, Pool>();
        private static readonly Dictionary<PoolId, GameObject> groups = new Dictionary<PoolId, GameObject>();
        private static readonly Dictionary<GameObject, Pool> owners = new Dictionary<GameObject, Pool>();

        /// <summary>Puts count inactive instances of the named prefab in its pool; the token completes when they are there.</summary>
        public static WaitToken PreloadWaitToken(PoolId poolId, PoolName poolName, int count, bool dontDestroyOnLoad)
        {
            Pool pool = GetPool(poolId, poolName.ToString(), Resources.Load<GameObject>("Pool/" + poolName));
            // This marks the group, not the single pool, so every pool under this PoolId survives
            // scene loads.
            if (dontDestroyOnLoad) Object.DontDestroyOnLoad(pool.transform.parent.gameObject);
            pool.Preload(count);
            WaitToken wt = new WaitToken();
            // Preload is synchronous, so the token is already complete when it is returned.
            wt.Complete();
            return wt;
        }

        public static Pool FindPool(string name)
        {
            // An unknown name creates a NORMAL pool whose prefab is loaded from Resources
            // "Pool/<name>".
            return GetPool(PoolId.NORMAL, name, null);
        }

        public static Pool GetPool(GameObject prefab)
        {
            foreach (Pool pool in pools.Values)
            {
                if (pool != null && pool.Prefab == prefab) return pool;
            }
            // A different prefab with the same name gets its own pool, named name + "_" + its
            // instance id.
            bool nameTaken = pools.TryGetValue(prefab.name, out Pool named) && named != null; // by another prefab's pool
            return GetPool(PoolId.NORMAL, nameTaken ? prefab.name + "_" + prefab.GetInstanceID() : prefab.name, prefab);
        }

        /// <summary>Returns an instance to the pool it came from; an object from no pool is destroyed.</summary>
        public static void Despawn(GameObject obj)
        {
            // If the pool is missing or destroyed (Unity null), the object is destroyed instead.
            if (owners.TryGetValue(obj, out Pool pool) && pool != null) pool.Despawn(obj);
            else Object.Destroy(obj);
        }

        internal static void SetOwner(GameObject obj, Pool pool)
        {
            owners[obj] = pool;
        }

        private static Pool GetPool(PoolId poolId, string name, GameObject prefab)
        {
            // The Unity null check means a destroyed pool or group is rebuilt, not returned.
            if (pools.TryGetValue(name, out Pool pool) && pool != null) return pool;
            if (!groups.TryGetValue(poolId, out GameObject group) || group == null) groups[poolId] = group = new GameObject("Pool_" + poolId);
            pool = new GameObject(name).AddComponent<Pool>();
            pool.transform.SetParent(group.transform, false);
            pool.Prefab = prefab != null ? prefab : Resources.Load<GameObject>("Pool/" + name);
            // The pool is stored under its name, replacing any destroyed entry.
            return pools[name] = pool;
        }
    }
}
