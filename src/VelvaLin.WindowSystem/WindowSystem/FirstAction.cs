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
}
