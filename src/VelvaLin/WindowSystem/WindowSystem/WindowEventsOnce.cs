using System;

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
    }
}
