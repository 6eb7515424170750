using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Something that completes later: calls back once on completion (at once if already complete, never once terminated); yield it in a coroutine to wait for it.</summary>
public class WaitToken : CustomYieldInstruction
{
    private readonly MonoBehaviour owner;
    private readonly List<(Delegate key, Action run)> callbacks = new List<(Delegate key, Action run)>();

    public Coroutine coroutine;

    public WaitToken()
    {
    }

    /// <summary>A token whose delayed actions run on the owner.</summary>
    public WaitToken(MonoBehaviour owner)
    {
        this.owner = owner;
    }

    /// <summary>A token that completes when the coroutine ends.</summary>
    public WaitToken(Coroutine coroutine)
    {
        this.coroutine = coroutine;
        MonoManager.Instance.StartCoroutine(CompleteAfter(coroutine));
    }

    public bool isDone { get; set; }

    public bool IsTokenTerminated { get; private set; }

    public override bool keepWaiting => !isDone;

    public void Complete()
    {
        if (IsTokenTerminated)
            return;

        isDone = true;
        var run = callbacks.ToArray();
        callbacks.Clear();
        foreach (var callback in run)
            callback.run();
    }

    public void RunOnComplete(Action<WaitToken> callback)
    {
        AddCallback(callback, () => callback(this));
    }

    /// <summary>Cancels the token: it never calls back nor runs its delayed action.</summary>
    public void TerminateToken()
    {
        IsTokenTerminated = true;
        callbacks.Clear();
    }

    /// <summary>Forgets the callbacks not yet called.</summary>
    public void Clear()
    {
        callbacks.Clear();
    }

    public void StartCoroutineDelayBySeconds(float seconds, Action onDone)
    {
        StartCoroutineDelayBySeconds(seconds, null, onDone);
    }

    /// <summary>Runs onStart now (so an inactive owner can be activated first), then onDone after the seconds unless terminated, and completes.</summary>
    public void StartCoroutineDelayBySeconds(float seconds, Action onStart, Action onDone)
    {
        onStart?.Invoke();
        MonoBehaviour runner = owner != null ? owner : MonoManager.Instance;
        coroutine = runner.StartCoroutine(MonoManager.Delay(seconds, () =>
        {
            if (IsTokenTerminated)
                return;
            onDone?.Invoke();
            Complete();
        }));
    }

    protected void AddCallback(Delegate key, Action run)
    {
        if (IsTokenTerminated)
            return;
        if (isDone)
            run();
        else
            callbacks.Add((key, run));
    }

    protected void RemoveCallback(Delegate key)
    {
        callbacks.RemoveAll(c => Equals(c.key, key));
    }

    private IEnumerator CompleteAfter(Coroutine routine)
    {
        yield return routine;
        Complete();
    }
}

/// <summary>A token that completes with a result.</summary>
public class WaitToken<T> : WaitToken
{
    private T result;
    private Action onResolveSkipProcessCoroutine;
    private Action onResolveRunImmediate;

    public WaitToken()
    {
    }

    /// <summary>A token already complete with the result.</summary>
    public WaitToken(T result)
    {
        SetResult(result);
    }

    /// <summary>A token that completes with the source's result.</summary>
    public WaitToken(WaitToken<T> source)
    {
        source.Done(SetResult);
    }

    public T value { get => result; set => SetResult(value); }
    public T ResultData { get => result; set => SetResult(value); }
    public T Value => result;
    public T Result => result;
    public T GetResult => result;
    public T Content => result;

    public event Action<WaitToken<T>> OnComplete
    {
        add => AddEventListener(value);
        remove => RemoveCallback(value);
    }

    public void SetResult(T result)
    {
        if (IsTokenTerminated)
            return;
        this.result = result;
        Complete();
    }

    public void Complete(T result) => SetResult(result);
    public void Resolve(T result) => SetResult(result);
    public void SetData(T result) => SetResult(result);

    public void Done(Action<T> callback)
    {
        AddCallback(callback, () => callback(result));
    }

    public void WhenComplete(Action<T> callback) => Done(callback);

    public void AddEventListener(Action<WaitToken<T>> callback)
    {
        AddCallback(callback, () => callback(this));
    }

    public void SetOnFinishWork(Action<WaitToken<T>> callback) => AddEventListener(callback);

    /// <summary>The process behind the result (e.g. an ad's closing) can be told to skip its coroutine or to run it at once: these hooks pass the request on.</summary>
    public void SetOnResolveSkipProcessCoroutine(Action action) => onResolveSkipProcessCoroutine = action;
    public void ResolveSkipProcessCoroutine() => onResolveSkipProcessCoroutine?.Invoke();
    public void SetOnResolveRunImmediate(Action action) => onResolveRunImmediate = action;
    public void ResolveRunImmediateCoroutine() => onResolveRunImmediate?.Invoke();
}
