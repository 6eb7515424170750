/*
 * Runs a state machine of named states. Fire exits the current state, runs the transition's onFire
 * and enters the target; on the first change it starts a MonoManager coroutine that calls Update
 * once a frame. A state is reached directly by its name, or through a named transition that must
 * be linked from the current state's StateHandle and pass its checks. Each Update runs the state's
 * update event and then fires the first linked transition whose checks are non-empty and all pass.
 * ChangeStateAsync and CompleteAsync pair up through one stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VelvaLin.FsmSystem
{
    /// <summary>States with enter/exit/update events, joined by transitions that fire by name or when their checks pass; ticks itself each frame while its scene is loaded.</summary>
    [Serializable]
    public class FsmGraph
    {
        [SerializeField] private List<State> states = new List<State>();
        [SerializeField] private List<Transition> transitions = new List<Transition>();
        [SerializeField] private List<StateHandle> stateHandles = new List<StateHandle>();
        [SerializeField] private string initialState;
        [SerializeField] private string mermaidCode;
        private bool autoBuildMermaidCode;
        private bool ticking;
        /// <summary>
        /// Holds at most one pending completion; a newer ChangeStateAsync replaces it, so the
        /// earlier token is never set.
        /// </summary>
        private Action<object> completeAsync;

        public State CurrentState { get; private set; }

        public FsmGraph()
        {
        }

        public FsmGraph(params State[] states)
        {
            this.states.AddRange(states);
        }

        public static State CreateComponent(string name)
        {
            return new State(name);
        }

        public State GetState(string name)
        {
            return states.Find(s => s.Name == name);
        }

        public void AddState(State state)
        {
            states.Add(state);
        }

        public void SetStates(IState[] states, StateHandle[] handles, string initial)
        {
            this.states = states.OfType<State>().ToList();
            transitions = states.OfType<Transition>().ToList();
            stateHandles = handles.ToList();
            initialState = initial;
            if (autoBuildMermaidCode) mermaidCode = BuildMermaidCode();
            Start();
        }

        public void EnableAutoBuildMermaidCode()
        {
            autoBuildMermaidCode = true;
        }

        /// <summary>Enters the initial state (the first state if none is set).</summary>
        public void Start()
        {
            ChangeState(string.IsNullOrEmpty(initialState) ? states[0] : GetState(initialState));
        }

        /// <summary>Goes to the state of that name, or fires the transition of that name out of the current state if its checks pass.</summary>
        public void ChangeState(string name)
        {
            var state = GetState(name);
            if (state != null)
            {
                ChangeState(state);
                return;
            }
            // HandleLink is a struct, so List.Find returns a default link with a null Transition
            // when nothing matches; that case, like a missing handle, is caught by the null check
            // below.
            var link = stateHandles.Find(h => h.State == CurrentState?.Name)?.Handles.Find(l => l.Transition == name);
            if (link?.Transition == null)
            {
                Debug.LogWarning($"FsmGraph: no state or transition '{name}' from state '{CurrentState?.Name}'");
                return;
            }
            var transition = transitions.Find(t => t.Name == name);
            // A linked name with no Transition object fires without checks; one with a Transition
            // fires only when all its checks pass, and an empty check list passes.
            if (transition == null || transition.onTransitionAbleCheck.Check()) Fire(transition, link.Value.Target);
        }

        public void ChangeState(State state)
        {
            Fire(null, state.Name);
        }

        /// <summary>Goes to the state; the token completes with what the state passes to CompleteAsync.</summary>
        public WaitToken<T> ChangeStateAsync<T>(string stateName)
        {
            var token = new WaitToken<T>();
            completeAsync = result => token.SetData((T)result);
            ChangeState(stateName);
            return token;
        }

        public void CompleteAsync(object result)
        {
            // The field is cleared before the callback runs, so a second CompleteAsync does
            // nothing, and a callback that starts a new async change keeps its new callback.
            var complete = completeAsync;
            completeAsync = null;
            complete?.Invoke(result);
        }

        private void Fire(Transition transition, string target)
        {
            var next = GetState(target);
            // The order is exit, then the transition event, then the switch and enter, so exit
            // handlers still see the old CurrentState and enter handlers see the new one.
            CurrentState?.OnStateExit.Invoke();
            transition?.onFire.Invoke();
            CurrentState = next;
            next.OnStateEnter.Invoke();
            if (!ticking)
            {
                ticking = true;
                MonoManager.Instance.StartCoroutine(Tick());
            }
        }

        private IEnumerator Tick()
        {
            // The scene is captured once, so ticking stops when the scene active at the first
            // change unloads; the next Fire then starts a new Tick.
            var scene = SceneManager.GetActiveScene();
            while (scene.isLoaded)
            {
                yield return null;
                Update();
            }
            ticking = false;
        }

        private void Update()
        {
            var state = CurrentState;
            state.OnStateUpdate.Invoke();
            // If the update handler changed state itself, the old state's automatic transitions
            // are not checked this frame.
            if (state != CurrentState) return;
            var handle = stateHandles.Find(h => h.State == state.Name);
            if (handle == null) return;
            foreach (var link in handle.Handles)
            {
                var transition = transitions.Find(t => t.Name == link.Transition);
                // Transitions without checks never fire here, only through ChangeState by name;
                // the first passing link in list order wins.
                if (transition != null && transition.onTransitionAbleCheck.Count > 0 && transition.onTransitionAbleCheck.Check())
                {
                    Fire(transition, link.Target);
                    return;
                }
            }
        }

        private string BuildMermaidCode()
        {
            var code = new StringBuilder("stateDiagram-v2\n");
            code.Append($"    [*] --> {initialState}\n");
            foreach (var handle in stateHandles)
                foreach (var link in handle.Handles)
                    code.Append($"    {handle.State} --> {link.Target} : {link.Transition}\n");
            return code.ToString();
        }
    }
}
