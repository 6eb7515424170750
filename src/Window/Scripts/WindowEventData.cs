/*
 * Carries three things to event handlers: the window an event belongs to, the caller's parameter
 * dictionary and an operate mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VelvaLin.WindowSystem
{
    public class WindowEventData
    {
        public Window window { get; internal set; }

        public Dictionary<object, object> parameters { get; private set; }

        public WindowOperateMode operateMode { get; private set; }

        public WindowEventData()
        {
        }

        public WindowEventData(Dictionary<object, object> parameters, WindowOperateMode operateMode)
        {
            this.parameters = parameters;
            this.operateMode = operateMode;
        }

        /// <summary>
        /// The copy points at the same parameters dictionary rather than a copy of it. It leaves
        /// operateMode at its default, SILENT, whatever the source held.
        /// </summary>
        public static WindowEventData CloneEventData(WindowEventData eventData, Window newWindow)
        {
            return new WindowEventData()
            {
                window = newWindow,
                parameters = eventData.parameters
            };
        }
    }

    public enum WindowOperateMode
    {
        SILENT
    }
}
