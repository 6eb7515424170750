/*
 * Defines the parts FsmGraph is built from. State and Transition both implement IState, so one
 * array can carry both kinds, and each StateHandle's HandleLink entries say which transition leads
 * from a state to which target. Enter, exit, update and fire events are UnityEvents that also
 * accept += and -=, while a transition's checks are plain delegates that must all return true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace VelvaLin.FsmSystem
{
    public interface IState
    {
        string Name { get; }
    }

    /// <summary>An event that takes listeners by AddListener or by +=.</summary>
    [Serializable]
    public class FsmEvent : UnityEvent
    {
        /// <summary>
        /// Returns the same event object after adding the listener, so e += call leaves the field
        /// holding the instance it already had, now with the listener added in place.
        /// </summary>
        public static FsmEvent operator +(FsmEvent e, UnityAction call)
        {
            e.AddListener(call);
            return e;
        }

        public static FsmEvent operator -(FsmEvent e, UnityAction call)
        {
            e.RemoveListener(call);
            return e;
        }
    }

    /// <summary>Checks that all must pass for a transition to fire.</summary>
    [Serializable]
    public class FsmCheckEvent
    {
        /// <summary>
        /// Kept out of serialization because delegates cannot be saved; checks are added only at
        /// run time through AddListener.
        /// </summary>
        [NonSerialized] private List<Func<bool>> checks = new List<Func<bool>>();

        public int Count => checks.Count;

        public void AddListener(Func<bool> check) => checks.Add(check);

        public void RemoveListener(Func<bool> check) => checks.Remove(check);

        /// <summary>
        /// TrueForAll returns true on an empty list, so a transition without checks passes;
        /// FsmGraph's automatic firing also requires Count to be above zero.
        /// </summary>
        public bool Check() => checks.TrueForAll(c => c());
    }

    [Serializable]
    public class State : IState
    {
        [SerializeField] private string name;
        [SerializeField] private string description;
        public FsmEvent OnStateEnter = new FsmEvent();
        public FsmEvent OnStateExit = new FsmEvent();
        public FsmEvent OnStateUpdate = new FsmEvent();

        public State()
        {
        }

        public State(string name)
        {
            this.name = name;
        }

        public string Name { get => name; set => name = value; }
        public string Description { get => description; set => description = value; }

        /// <summary>
        /// Gives event syntax over OnStateEnter; it adds to the same listener list that += uses.
        /// </summary>
        public event UnityAction EventListenerOnEnter
        {
            add => OnStateEnter.AddListener(value);
            remove => OnStateEnter.RemoveListener(value);
        }
    }

    [Serializable]
    public class Transition : IState
    {
        [SerializeField] private string name;
        [SerializeField] private string description;
        public FsmCheckEvent onTransitionAbleCheck = new FsmCheckEvent();
        public FsmEvent onFire = new FsmEvent();

        public string Name { get => name; set => name = value; }
        public string Description { get => description; set => description = value; }
    }

    /// <summary>The transitions that lead out of one state.</summary>
    [Serializable]
    public class StateHandle
    {
        public string State;
        public List<HandleLink> Handles = new List<HandleLink>();
    }

    [Serializable]
    public struct HandleLink
    {
        public string Transition;
        public string Target;

        public HandleLink(string transition, string target)
        {
            Transition = transition;
            Target = target;
        }
    }
}
