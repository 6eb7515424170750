/*
 * Starts coroutines and hands out wait instructions through the shared MonoManager instance, so
 * code with no component of its own can run them. Each coroutine lives as long as that instance
 * does.
 */
using System;
using System.Collections;
using UnityEngine;

namespace VelvaLin.CoroutineSystem
{
    /// <summary>Coroutines outside a component: run on MonoManager.</summary>
    public static class CoroutineManager
    {
        public static Coroutine RunCoroutine(Func<IEnumerator> routine)
        {
            // The factory is called here, so each run gets a fresh enumerator.
            return MonoManager.Instance.StartCoroutine(routine());
        }

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            return MonoManager.Instance.StartCoroutine(routine);
        }
    }

    /// <summary>Cached yield instructions: MonoManager's.</summary>
    public static class YieldFactory
    {
        public static WaitForSeconds GetWaitForSecond(float seconds)
        {
            return MonoManager.Instance.YieldInstruction.WaitForSeconds(seconds);
        }
    }
}
