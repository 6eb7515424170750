/*
 * Starts Firebase once. The first Initialize creates a WaitToken and a coroutine that waits for
 * CheckAndFixDependenciesAsync, and later calls return that same token. Status moves from Initing
 * to Completed or Failed, and the token receives that final status.
 */
using System.Collections;
using Firebase;

namespace VelvaLin.FirebaseSystem
{
    /// <summary>Starts Firebase once (its dependencies checked); every caller gets the one token of that start.</summary>
    public static class FirebaseManager
    {
        private static WaitToken<InitStatus> wtInit;

        public static InitStatus Status { get; private set; }

        public static WaitToken<InitStatus> Initialize()
        {
            // A failed start is not retried: later calls get the finished token carrying Failed.
            if (wtInit != null)
                return wtInit;

            wtInit = new WaitToken<InitStatus>();
            Status = InitStatus.Initing;
            MonoManager.Instance.StartCoroutine(IEInit());
            return wtInit;
        }

        public static bool CheckInitSuccess()
        {
            return Status == InitStatus.Completed;
        }

        private static IEnumerator IEInit()
        {
            var task = FirebaseApp.CheckAndFixDependenciesAsync();
            while (!task.IsCompleted)
                yield return null;

            // A faulted task counts as Failed without reading Result, which would throw on a
            // faulted task.
            Status = !task.IsFaulted && task.Result == DependencyStatus.Available ? InitStatus.Completed : InitStatus.Failed;
            wtInit.SetData(Status);
        }
    }
}
