using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.PoolSystem
{
    /// <summary>The instances of one prefab; those not in use wait inactive under this object.</summary>
    public class Pool : MonoBehaviour
    {
        private readonly Stack<GameObject> inactive = new Stack<GameObject>();

        public GameObject Prefab { get; set; }

        public void Preload(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Despawn(NewInstance());
            }
        }

        public GameObject Spawn(Transform parent, bool worldPositionStays)
        {
            GameObject obj = null;
            while (obj == null && inactive.Count > 0)
            {
                obj = inactive.Pop();
            }
            if (obj == null) obj = NewInstance();
            obj.transform.SetParent(parent, worldPositionStays);
            obj.SetActive(true);
            return obj;
        }

        /// <summary>Puts the instance back, inactive; one still in the pool but switched on by hand (SetActive) is switched off again.</summary>
        public void Despawn(GameObject obj)
        {
            if (inactive.Contains(obj))
            {
                obj.SetActive(false);
                return;
            }
            PoolSystem.SetOwner(obj, this);
            obj.SetActive(false);
            obj.transform.SetParent(transform, false);
            inactive.Push(obj);
        }

        private GameObject NewInstance()
        {
            GameObject obj = Instantiate(Prefab, transform);
            obj.name = Prefab.name;
            PoolSystem.SetOwner(obj, this);
            return obj;
        }
    }
}
