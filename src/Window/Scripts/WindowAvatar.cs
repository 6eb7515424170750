/*
 * One part registers a Window with WindowManager under a chosen name. The other, WindowAvatar,
 * lets a second window object follow another window. Opening or closing the avatar passes the call
 * on to originalWindow. The first such call subscribes the avatar to the original's four open and
 * close events. Each event then runs the base Window open or close on the avatar with events
 * fired, so the avatar tracks the original only after it has been opened or closed once itself.
 */
using UnityEngine;

namespace VelvaLin.WindowSystem
{
    public class AddToWindowManagerRuntime : MonoBehaviour
    {
        [SerializeField] string windowName;
        [SerializeField] Window window;

        private void Awake()
        {
            // RegisterWindow would refuse a live duplicate as well; a destroyed entry counts as
            // absent here and gets replaced.
            if (!WindowManager.IsHasWindowInstance(windowName))
            {
                WindowManager.RegisterWindow(windowName, window);
            }
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the Inspector; it fills the
        /// fields from the Window on this object and that object's name.
        /// </summary>
        private void Reset()
        {
            window = GetComponent<Window>();
            windowName = window.name;
        }
    }

    public class WindowAvatar : Window
    {
        [Header("WindowAvatar Main Properties")]
        [SerializeField] Window originalWindow;

        bool initialized;

        void InitIfNot()
        {
            if (initialized)
            {
                return;
            }

            initialized = true;

            originalWindow.OnOpenEvent += OnOriginalWindowOpen;
            originalWindow.OnOpenedEvent += OnOriginalWindowOpened;
            originalWindow.OnCloseEvent += OnOriginalWindowClose;
            originalWindow.OnClosedEvent += OnOriginalWindowClosed;

        }

        /// <summary>
        /// Unsubscribing only after InitIfNot has run matches the subscriptions exactly, so an
        /// avatar that was never opened or closed leaves originalWindow untouched here.
        /// </summary>
        void OnDestroy()
        {
            if (!initialized)
            {
                return;
            }

            originalWindow.OnOpenEvent -= OnOriginalWindowOpen;
            originalWindow.OnOpenedEvent -= OnOriginalWindowOpened;
            originalWindow.OnCloseEvent -= OnOriginalWindowClose;
            originalWindow.OnClosedEvent -= OnOriginalWindowClosed;
        }
        
        void OnOriginalWindowOpen(WindowEventData data)
        {
            SetWindowState(data.window.currentState, WindowState.Opening);
        }
        
        void OnOriginalWindowOpened(WindowEventData data)
        {
            SetWindowState(data.window.currentState, WindowState.Opened);
        }

        void OnOriginalWindowClose(WindowEventData data)
        {
            SetWindowState(data.window.currentState, WindowState.Closing);
        }

        void OnOriginalWindowClosed(WindowEventData data)
        {
            SetWindowState(data.window.currentState, WindowState.Closed);
        }

        /// <summary>
        /// Calls the base methods because the overrides below would send the call back to
        /// originalWindow instead of changing the avatar. Opening uses the avatar's own
        /// OpenDuration and IgnoreTimeScale, and closing uses its CloseDuration. States other than
        /// the four handled ones do nothing.
        /// </summary>
        void SetWindowState(WindowState preWindowState, WindowState windowState)
        {
            if (windowState == WindowState.Opening)
            {
                base.OpenWithOption(new OpenOption { OpenDuration = OpenDuration, IgnoreTimeScale = IgnoreTimeScale, FireEvent = true });
            }
            else if (windowState == WindowState.Opened)
            {
                base.OpenWithOption(new OpenOption { FireEvent = true });
            }
            else if (windowState == WindowState.Closing)
            {
                base.CloseWithOption(new CloseOption { CloseDuration = CloseDuration, IgnoreTimeScale = IgnoreTimeScale, FireEvent = true });
            }
            else if (windowState == WindowState.Closed)
            {
                base.CloseWithOption(new CloseOption { FireEvent = true });
            }
        }

        protected override GameObject GetWindowObject()
        {
            return gameObject;
        }

        public override void OpenWithOption(OpenOption option)
        {
            InitIfNot();
            originalWindow.OpenWithOption(option);
        }

        public override void CloseWithOption(CloseOption option)
        {
            InitIfNot();
            originalWindow.CloseWithOption(option);
        }
    }
}
