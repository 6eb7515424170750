/*
 * Holds one persistent overlay whose visibility is reference-counted: each Show raises the count
 * and re-activates the object, each Hide lowers it and deactivates only at zero, and HideForce
 * clears it at once. The static methods need Awake to have set the instance.
 */
using UnityEngine;
using DG.Tweening;

namespace UI
{
    public class PopupOverlayAll : MonoBehaviour
    {
        private void Awake()
        {
            if (instance == null)
                instance = this;
            else
            {
                Destroy(gameObject);
                return;
            }

            // Keeps the parent alive across scene loads when there is one, so the overlay stays
            // under it.
            Transform parent = transform.parent;
            if (parent != null)
                DontDestroyOnLoad(parent.gameObject);
            else
                DontDestroyOnLoad(gameObject);
        }
        
        private void OnDestroy()
        {
            // Reset
            if (instance == this) instance = null;
        }

        private static PopupOverlayAll instance;
        private static int showQueueCount = 0;
             
        public static void Show()
        {
            ++showQueueCount;

            if (instance.gameObject.activeSelf)
                instance.gameObject.SetActive(false);
            
            instance.gameObject.SetActive(true);
        }

        public static void HideForce()
        {
            showQueueCount = 0;
            instance.gameObject.SetActive(false);
        }
        
        public static void Hide()
        {
            // Show, Show, Hide leaves the overlay visible with a count of 1; the next Hide hides
            // it, and any further Hides keep the count at zero.
            if (--showQueueCount <= 0)
            {
                showQueueCount = 0;
                instance.gameObject.SetActive(false);            
            }
        }

        public static void HideDelay(float delay)
         {
             DOTween.Sequence()
                 .InsertCallback(delay, Hide);
         }

    }
}
