using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VelvaLin.WindowSystem
{
    public class WindowEventData
    {
        public Window window { get; private set; }

        public Dictionary<object, object> parameters { get; private set; }

        public static WindowEventData CloneEventData(WindowEventData eventData, Window newWindow)
        {
            var clone = new WindowEventData()
            {
                window = newWindow,
                parameters = eventData.parameters
            };

            return clone;
        }
    }
}
