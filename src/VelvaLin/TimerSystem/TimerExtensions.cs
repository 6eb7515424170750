using System;
using UnityEngine;

namespace VelvaLin.TimerSystem
{
    public static class TimerExtensions
    {
        /// <summary>Runs the action after the seconds of game time, on the component (stops with it).</summary>
        public static Coroutine CybDelayExecute(this MonoBehaviour owner, float seconds, Action action)
        {
            return owner.StartCoroutine(MonoManager.Delay(seconds, action));
        }
    }
}
