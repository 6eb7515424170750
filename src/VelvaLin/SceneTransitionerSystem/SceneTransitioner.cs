/*
 * Declares the data side of a Unity scene-transition component: inspector-set references to a
 * window, a progressor, a background image, a minimum duration and a list of GameObjects, plus
 * private fields holding an AsyncOperation, a scene name and cached defaults. Callbacks are
 * grouped by scope. SceneTransitionerEvent and SceneTransitionerEventOnce are per-instance, and
 * Event and EventOnce are static and shared by every instance. SceneTransitionerSetting is a
 * ScriptableObject asset that stores a reference to a SceneTransitioner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.RxSystem;
using VelvaLin.UI.ProgressSystem;
using VelvaLin.WindowSystem;

namespace VelvaLin.SceneTransitionerSystem
{
    public partial class SceneTransitioner : MonoBehaviour
    {
        [SerializeField]
        private bool isDefault;
        [SerializeField]
        private Window window;
        [SerializeField]
        private Progressor progressor;
        [SerializeField]
        private Image mainBackground;
        [SerializeField]
        private float minDuration;
        [SerializeField]
        private List<GameObject> listDeactiveWhenWaitSceneActivation;
        [SerializeField]
        protected SceneTransitionerEvent instanceEvent;
        [SerializeField]
        protected SceneTransitionerEventOnce instanceEventOnce;
        /// <summary>
        /// AsyncOperation is the UnityEngine handle type returned by asynchronous calls such as
        /// scene loads.
        /// </summary>
        private AsyncOperation m_asyncOperation;
        private string m_sceneToLoad;
        private bool m_allowSceneActivation;
        private Sprite m_defaultMainBackground;
        private float m_defaultMinDuration;
        private bool m_inited;
        private float m_progressUI;
        /// <summary>
        /// Static, so one value is shared across all SceneTransitioner instances.
        /// </summary>
        private static SceneTransitioner m_default;

        /// <summary>
        /// Serializable lets Unity store and edit these serialized event fields in the inspector.
        /// </summary>
        [Serializable]
        public class SceneTransitionerEvent
        {
            [SerializeField]
            private LoadEvent m_onLoadStart;
            [SerializeField]
            private LoadEvent m_onLoadDone;
            [SerializeField]
            private LoadEvent m_onTransitionEnd;
            [SerializeField]
            private ProgressEvent m_onProgressChanged;
        }

        public class SceneTransitionerEventOnce
        {
            public Action<string> onLoadStart;
            public Action<string> onLoadDone;
            public Action<string> onTransitionEnd;
            public Action<float> onProgressChanged;
        }

        /// <summary>
        /// Unlike the other static members, onTransitionStart is a Subject from VelvaLin.RxSystem
        /// rather than a plain Action.
        /// </summary>
        public static class Event
        {
            public static Action<string> onLoadStart;
            public static Action<string> onLoadDone;
            public static Subject<string> onTransitionStart;
            public static Action<string> onTransitionEnd;
            public static Action<float> onProgressChanged;
        }

        public static class EventOnce
        {
            public static Action<string> onLoadStart;
            public static Action<string> onLoadDone;
            public static Action<string> onTransitionEnd;
            public static Action<float> onProgressChanged;
        }
    }

    /// <summary>
    /// As a ScriptableObject, this can exist as a project asset, and its public m_default field can
    /// be assigned in the inspector.
    /// </summary>
    public class SceneTransitionerSetting : ScriptableObject
    {
        public SceneTransitioner m_default;
        private static SceneTransitionerSetting m_instance;
    }
}
