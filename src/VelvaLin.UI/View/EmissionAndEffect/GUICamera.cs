/*
 * Keeps one persistent UI camera: Awake keeps it across scene loads, registers it as the shared
 * Instance or destroys any duplicate, and sets it to an orthographic view that clears to
 * transparent and draws one layer.
 */
using UnityEngine;
using YourGame.Core.Layer;

namespace VelvaLin.UI
{
    [RequireComponent(typeof(Camera))]
    public class GUICamera : MonoBehaviour
    {
        public static GUICamera Instance { get; private set; }
        public Camera Camera { get; private set; }

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            DontDestroyOnLoad(gameObject);

            {
                if (Instance == null)
                {
                    Instance = this;
                }
                else
                {
                    Destroy(gameObject);
                }
            }

            {
                Camera = this.GetComponent<Camera>();

                if (Camera != null)
                {
                    gameObject.layer = LayerMask.NameToLayer(YourGame.Core.Layer.Layer.UI);
                    Camera.clearFlags = CameraClearFlags.SolidColor;
                    Camera.backgroundColor = new Color(1, 1, 1, 0);
                    Camera.orthographic = true;
                    // With the UI layer at 5, the mask is 1 << 5 = 32, so objects on all other
                    // layers stay unseen.
                    Camera.cullingMask = 1 << gameObject.layer;
                }
            }
        }

        private void OnDestroy()
        {
            // A duplicate destroyed in Init never held Instance, so its teardown leaves the live
            // reference untouched.
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
