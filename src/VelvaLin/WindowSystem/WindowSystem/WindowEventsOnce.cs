using System;
using System.Collections.Generic;

namespace VelvaLin.WindowSystem
{

    public class WindowEventsOnce
    {
        /// <summary>
        /// Sự kiện trước khi Open window.
        /// </summary>
        public Action<WindowEventData> OnOpen = delegate { };

        /// <summary>
        /// Sự kiện window đã Open xong.
        /// </summary>
        public Action<WindowEventData> OnOpened = delegate { };

        /// <summary>
        /// Sự kiện trước khi Close window.
        /// </summary>
        public Action<WindowEventData> OnClose = delegate { };

        /// <summary>
        /// Sự kiện window đã Close xong.
        /// </summary>
        public Action<WindowEventData> OnClosed = delegate { };

        public List<Action<WindowEventData>> Listener_OnOpen = new List<Action<WindowEventData>>();
        public List<Action<WindowEventData>> Listener_OnOpened = new List<Action<WindowEventData>>();
        public List<Action<WindowEventData>> Listener_OnClose = new List<Action<WindowEventData>>();
        public List<Action<WindowEventData>> Listener_OnClosed = new List<Action<WindowEventData>>();

        /// <summary>Calls the listeners of the event once, then forgets them.</summary>
        public void FireEvents(OnceEventType eventType, WindowEventData eventData)
        {
            var listeners = eventType == OnceEventType.OnOpen ? Listener_OnOpen
                : eventType == OnceEventType.OnOpened ? Listener_OnOpened
                : eventType == OnceEventType.OnClose ? Listener_OnClose
                : Listener_OnClosed;
            var run = listeners.ToArray();
            listeners.Clear();
            foreach (var listener in run)
                listener(eventData);
        }
    }

    public enum OnceEventType
    {
        OnOpen,
        OnOpened,
        OnClose,
        OnClosed
    }
}
