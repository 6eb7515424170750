/*
 * Keeps reusable instances of the prefabs in objects, keyed by prefab name: Awake fills the lookup
 * and one empty list per name, GetObject hands out an inactive pooled instance or makes a new one,
 * and Release hides an instance and puts it back under the manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lemon
{
    public class ObjectPoolManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] objects;
        private Dictionary<string, GameObject> dicObjects;
        private Dictionary<string, List<GameObject>> pool;

        public Transform myTransform { get; private set; }

        private void Awake()
        {
            myTransform = transform;
            dicObjects = new Dictionary<string, GameObject>();
            pool = new Dictionary<string, List<GameObject>>();
            foreach (GameObject obj in objects)
            {
                // If two prefabs share a name, the later one replaces the earlier.
                dicObjects[obj.name] = obj;
                pool[obj.name] = new List<GameObject>();
            }
        }

        private GameObject NewObject(string name)
        {
            GameObject obj = Instantiate(dicObjects[name], myTransform);
            // Renaming drops Unity's "(Clone)" suffix so the instance's name matches its key.
            obj.name = name;
            pool[name].Add(obj);
            return obj;
        }

        public GameObject GetObject(string name)
        {
            // Destroyed entries compare equal to null in Unity and are skipped; an unknown name
            // throws KeyNotFoundException.
            GameObject obj = pool[name].Find(o => o != null && !o.activeSelf) ?? NewObject(name);
            obj.SetActive(true);
            return obj;
        }

        public T GetObject<T>(string name) where T : class
        {
            return GetObject(name).GetComponent<T>();
        }

        public void Release(GameObject gameObject)
        {
            gameObject.SetActive(false);
            gameObject.transform.SetParent(myTransform);
        }
    }
}
