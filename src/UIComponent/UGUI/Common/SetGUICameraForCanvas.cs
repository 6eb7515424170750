/*
 * Assigns the GUICamera singleton's camera as worldCamera of the Canvas on this object. Awake
 * tries once; if the instance doesn't exist yet, a coroutine retries at the end of every frame,
 * sharing one static WaitForEndOfFrame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.UI
{
    [RequireComponent(typeof(Canvas))]
    public class SetGUICameraForCanvas : MonoBehaviour
    {
        static SetGUICameraForCanvas()
        {
            waitForEndOfFrame = new WaitForEndOfFrame();
        }

        private void Awake()
        {
            if (!CheckAndSet())
            {
                StartCoroutine(WaitGUICameraInstanceToSet());
            }
        }

        private bool CheckAndSet()
        {
            if (GUICamera.Instance == null)
                return false;

            GetComponent<Canvas>().worldCamera = GUICamera.Instance.Camera;
            return true;
        }

        private IEnumerator WaitGUICameraInstanceToSet()
        {
            // No retry limit: it stops once set, or when the coroutine ends with the object.
            while (true)
            {
                if (CheckAndSet())
                    break;

                yield return waitForEndOfFrame;
            }
        }

        private static WaitForEndOfFrame waitForEndOfFrame;
    }
}
