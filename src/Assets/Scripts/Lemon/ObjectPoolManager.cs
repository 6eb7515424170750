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
            
        }

        private GameObject NewObject(string name)
        {
            return null;
        }

        public GameObject GetObject(string name)
        {
            return null;
        }

        public T GetObject<T>(string name) where T : class
        {
            return null;
        }

        public void Release(GameObject gameObject)
        {
            
        }
    }
}
