/*
 * Holds one piece of native ad content and passes each new value to a registered callback, so
 * setting content also updates the view that registered.
 */
using System;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    public class NativeElement<T>
    {
        public GameObject gameObject;

        public T content { get; private set; }

        private Action<T> setContentAction;

        public void RegisterSetContentAction(Action<T> setContentAction)
        {
            this.setContentAction = setContentAction;
        }

        public void SetContent(T content)
        {
            this.content = content;
            setContentAction?.Invoke(content);
        }
    }
}
