using System;
using System.Collections.Generic;

namespace VelvaLin.RxSystem
{
    /// <summary>Sends each value to its subscribers in the order they subscribed; one made with an initial value gives its latest value to each new subscriber.</summary>
    public class Subject<T> : Observable<T>, IDisposable
    {
        private readonly List<Action<T>> observers = new List<Action<T>>();
        private readonly bool hasValue;
        private T value;
        private bool disposed;

        public Subject()
        {
        }

        public Subject(T initialValue)
        {
            value = initialValue;
            hasValue = true;
        }

        public override Disposable Subscribe(Action<T> onNext)
        {
            if (disposed)
                return new Disposable(null);

            Action<T> observer = v => onNext(v);
            observers.Add(observer);
            if (hasValue)
                onNext(value);
            return new Disposable(() => observers.Remove(observer));
        }

        public void OnNext(T value)
        {
            if (disposed)
                return;

            this.value = value;
            foreach (var observer in observers.ToArray())
            {
                if (observers.Contains(observer))
                    observer(value);
            }
        }

        public void Send(T value) => OnNext(value);

        public void Publish(T value) => OnNext(value);

        /// <summary>Drops every subscriber; nothing is sent afterwards.</summary>
        public void Dispose()
        {
            disposed = true;
            observers.Clear();
        }
    }
}
