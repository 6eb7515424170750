/*
 * Holds the timing, time-scale, event-firing and free-form parameter settings for opening and
 * closing a window, as two serializable classes of the same shape. Properties wrap the public
 * fields, except IgnoreTimeScale, which is an auto-property with no public field behind it.
 */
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

        public float CloseDuration { get => duration; set => duration = value; }
        /// <summary>
        /// Unlike the other properties it has no public field behind it, so it is read and set only
        /// through the property; Clone copies it that way.
        /// </summary>
        public bool IgnoreTimeScale { get; set; }
        public float Delay { get => delay; set => delay = value; }
        public bool FireEvent { get => fireEvent; set => fireEvent = value; }
        public Dictionary<object, object> Parameters { get => parameters; set => parameters = value; }

        /// <summary>
        /// Creates the dictionary on first use and overwrites any value already stored under the
        /// same key.
        /// </summary>
        public void AddParameter(object key, object value)
        {
            if (parameters == null)
                parameters = new Dictionary<object, object>();
            parameters[key] = value;
        }

        /// <summary>
        /// Copies the scalar settings and builds a new dictionary, so adding or removing entries on
        /// the clone leaves the original untouched. The keys and values themselves are the same
        /// object references. A null dictionary stays null.
        /// </summary>
        public CloseOption Clone()
        {
            CloseOption item = new CloseOption();
            item.duration = duration;
            item.delay = delay;
            item.fireEvent = fireEvent;
            item.IgnoreTimeScale = IgnoreTimeScale;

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

    /// <summary>
    /// Mirrors CloseOption field for field, with OpenDuration in place of CloseDuration.
    /// </summary>
    [Serializable]
    public class OpenOption
    {
        public float duration;
        public float delay;
        public bool fireEvent;
        public Dictionary<object, object> parameters;

        public float OpenDuration { get => duration; set => duration = value; }
        public bool IgnoreTimeScale { get; set; }
        public float Delay { get => delay; set => delay = value; }
        public bool FireEvent { get => fireEvent; set => fireEvent = value; }
        public Dictionary<object, object> Parameters { get => parameters; set => parameters = value; }

        public void AddParameter(object key, object value)
        {
            if (parameters == null)
                parameters = new Dictionary<object, object>();
            parameters[key] = value;
        }

        /// <summary>
        /// Behaves as CloseOption.Clone: new dictionary, shared key and value references.
        /// </summary>
        public OpenOption Clone()
        {
            OpenOption item = new OpenOption();
            item.duration = duration;
            item.delay = delay;
            item.fireEvent = fireEvent;
            item.IgnoreTimeScale = IgnoreTimeScale;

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
