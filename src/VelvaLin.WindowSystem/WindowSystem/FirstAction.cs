/*
 * Serializable settings for a first action. They say when it runs (Awake, first enable or Start),
 * which kind of open or close it is, and whether to fire events. A delay and a duration are also
 * exposed through read-only properties.
 */
using System;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
    [Serializable]
    public class FirstAction
    {
        public WhenType when;
        public ActionType actionType;
        public bool fireEvent;
        public float delay;
        public FirstActionType firstActionType;
        public float duration;

        /// <summary>
        /// These read-only views sit beside the public fields, which stay writable.
        /// </summary>
        public FirstActionType FirstActionType => firstActionType;
        public float Delay => delay;
        public float Duration => duration;

        public enum WhenType
        {
            Awake,
            FirstEnable,
            Start
        }

        public enum ActionType
        {
            Open,
            OpenImmediate,
            Close,
            CloseImmediate
        }
    }

    public enum FirstActionType
    {
        NONE,
        OPEN_WITH_DELAY,
        OPEN_WITH_DURATION,
        OPEN_IMMEDIATE
    }
}
