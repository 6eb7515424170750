using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The one runner kept across scenes (created on first use) for coroutines and next-frame or delayed actions outside a component.</summary>
public class MonoManager : MonoBehaviour
{
    private static MonoManager instance;

    public static MonoManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(nameof(MonoManager));
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MonoManager>();
            }
            return instance;
        }
    }

    public readonly YieldInstructionCache YieldInstruction = new YieldInstructionCache();

    /// <summary>Runs the action next frame.</summary>
    public static void Invoke(Action action)
    {
        Invoke(0f, action);
    }

    /// <summary>Runs the action after the seconds of game time (next frame when 0).</summary>
    public static void Invoke(float seconds, Action action)
    {
        Instance.StartCoroutine(Delay(seconds, action));
    }

    /// <summary>Waits the seconds of game time (one frame when 0), then runs the action.</summary>
    public static IEnumerator Delay(float seconds, Action action)
    {
        if (seconds > 0f)
            yield return Instance.YieldInstruction.WaitForSeconds(seconds);
        else
            yield return null;
        action();
    }

    public Coroutine RunCoroutine(IEnumerator routine)
    {
        return StartCoroutine(routine);
    }

    /// <summary>Yield instructions made once per duration and reused.</summary>
    public class YieldInstructionCache
    {
        private readonly Dictionary<float, WaitForSeconds> waitForSeconds = new Dictionary<float, WaitForSeconds>();

        public WaitForSeconds WaitForSeconds(float seconds)
        {
            if (!waitForSeconds.TryGetValue(seconds, out var wait))
                waitForSeconds[seconds] = wait = new WaitForSeconds(seconds);
            return wait;
        }
    }
}

public static class MonoManagerExtensions
{
    /// <summary>Runs the coroutine on MonoManager.</summary>
    public static Coroutine StartCoroutine(this IEnumerator routine)
    {
        return MonoManager.Instance.StartCoroutine(routine);
    }
}
