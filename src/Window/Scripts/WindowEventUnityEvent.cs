/*
 * Holds four serialized Unity events for a window's open and close lifecycle, each passing
 * WindowEventData, and exposes each through two read-only properties.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace VelvaLin.WindowSystem
{
    [Serializable]
    public class WindowEvents
    {
        [SerializeField] private WindowUnityEvent onOpen;
        [SerializeField] private WindowUnityEvent onOpened;
        [SerializeField] private WindowUnityEvent onClose;
        [SerializeField] private WindowUnityEvent onClosed;

        public WindowUnityEvent OnOpen => onOpen;
        public WindowUnityEvent OnOpened => onOpened;

        public WindowUnityEvent OnClose => onClose;

        public WindowUnityEvent OnClosed => onClosed;

        /// <summary>
        /// These Callback properties return the same fields as the properties above, so listeners
        /// added under either name go to one event.
        /// </summary>
        public WindowUnityEvent OnOpenCallback => onOpen;
        public WindowUnityEvent OnOpenedCallback => onOpened;
        public WindowUnityEvent OnCloseCallback => onClose;
        public WindowUnityEvent OnClosedCallback => onClosed;
    }

    /// <summary>
    /// Concrete subclass of UnityEvent&lt;WindowEventData&gt;, so the fields above can be
    /// serialized.
    /// </summary>
    [Serializable]
    public class WindowUnityEvent : UnityEvent<WindowEventData>
    {
    }
}
