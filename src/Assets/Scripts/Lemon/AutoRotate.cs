using UnityEngine;

namespace Lemon
{
    public class AutoRotate : MonoBehaviour
    {
        [SerializeField] 
        private float speed = 0f;
        private float z = 0f;

        private void Update()
        {
            
        }
    }
}
