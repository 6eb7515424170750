using System;
using System.Threading.Tasks;
using UnityEngine;

namespace VelvaLin
{
    /// <summary>Delayed actions outside a component: run on MonoManager.</summary>
    public static class HelperCoroutine
    {
        public static void Wait(float seconds, Action action)
        {
            MonoManager.Invoke(seconds, action);
        }
    }

    /// <summary>Delayed actions outside a component: run on MonoManager, as a task that fails if the action throws.</summary>
    public class CoroutineHandler
    {
        public static readonly CoroutineHandler Instance = new CoroutineHandler();

        public Task DelayExecute(float seconds, Action action)
        {
            var done = new TaskCompletionSource<bool>();
            MonoManager.Invoke(seconds, () =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }

    public static class TaskErrorExtensions
    {
        /// <summary>Logs the task's exception if it fails.</summary>
        public static Task WrapErrors(this Task task)
        {
            task.ContinueWith(t => Debug.LogException(t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }
    }
}
