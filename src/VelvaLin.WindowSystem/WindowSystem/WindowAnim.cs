/*
 * Abstract MonoBehaviour for window transitions. The timed open and close take a duration, a
 * time-scale flag, a parameter map and a finish callback. The immediate variants take only the
 * window and the parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
    public abstract class WindowAnim : MonoBehaviour
    {
        /// <summary>
        /// NonSerialized keeps these flags out of saved data, so they start false on load.
        /// </summary>
        [NonSerialized] public bool isWindowFinished;
        [NonSerialized] public bool ignoreAllPointerEvent;

        public abstract void Open(Window window, float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished);
        public abstract void OpenImmediate(Window window, Dictionary<object, object> parameters);
        public abstract void Close(Window window, float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished);
        public abstract void CloseImmediate(Window window, Dictionary<object, object> parameters);
    }
}
