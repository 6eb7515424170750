using UnityEngine;

namespace Lemon
{
    /// <summary>Turns the object around z at speed degrees a second.</summary>
    public class AutoRotate : MonoBehaviour
    {
        [SerializeField] 
        private float speed = 0f;
        private float z = 0f;

        private void Update()
        {
            z += speed * Time.deltaTime;
            transform.rotation = Quaternion.Euler(0f, 0f, z);
        }
    }
}
