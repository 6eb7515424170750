/*
 * Turns an action into an IDisposable that runs it at most once; a null action makes Dispose do
 * nothing.
 */
using System;

namespace VelvaLin.RxSystem
{
    /// <summary>Runs its action once, on the first Dispose.</summary>
    public class Disposable : IDisposable
    {
        private Action dispose;

        public Disposable(Action dispose)
        {
            this.dispose = dispose;
        }

        public void Dispose()
        {
            var action = dispose;
            dispose = null;
            action?.Invoke();
        }
    }
}
