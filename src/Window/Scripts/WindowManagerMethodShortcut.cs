/*
 * Wraps WindowManager's static open and close calls in instance methods, so a component can call
 * them by window name.
 */
using UnityEngine;

namespace VelvaLin.WindowSystem
{
    public class WindowManagerMethodShortcut : MonoBehaviour
    {
        public void OpenWindow(string windowName)
        {
            WindowManager.OpenWindow(windowName);
        }

        public void CloseWindow(string windowName)
        {
            WindowManager.CloseWindow(windowName);
        }
    }
}
