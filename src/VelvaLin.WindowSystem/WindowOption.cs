using System;
using System.Collections.Generic;

namespace VelvaLin.WindowSystem
{
    [Serializable]
    public class CloseOption
    {
        public float duration;
        public float delay;
        public bool fireEvent;
        public Dictionary<object, object> parameters;

        public CloseOption Clone()
        {
            CloseOption item = new CloseOption();
            item.duration = duration;
            item.delay = delay;
            item.fireEvent = fireEvent;

            if (parameters != null)
            {
                item.parameters = new Dictionary<object, object>();
                foreach (var kv in parameters)
                    item.parameters[kv.Key] = kv.Value;
            }
            else
                item.parameters = null;

            return item;
        }
    }

    [Serializable]
    public class OpenOption
    {
        public float duration;
        public float delay;
        public bool fireEvent;
        public Dictionary<object, object> parameters;

        public OpenOption Clone()
        {
            OpenOption item = new OpenOption();
            item.duration = duration;
            item.delay = delay;
            item.fireEvent = fireEvent;

            if (parameters != null)
            {
                item.parameters = new Dictionary<object, object>();
                foreach (var kv in parameters)
                    item.parameters[kv.Key] = kv.Value;
            }
            else
                item.parameters = null;

            return item;
        }
    }
}
