using System;

namespace VelvaLin.RxSystem
{
    /// <summary>A stream of values that observers subscribe to.</summary>
    public abstract class Observable<T>
    {
        /// <summary>
        /// Calls onNext for each later value and returns the Disposable for that subscription.
        /// </summary>
        public abstract Disposable Subscribe(Action<T> onNext);
    }
}
