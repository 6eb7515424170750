/*
 * Checks the state machine three ways: through a demo scene whose key presses log state entries,
 * through a two-state graph whose enter, update and exit events are recorded, and through a graph
 * whose transition states are gated by a check. The graph tests build an empty scene with
 * Play.Scene before Start or SetStates, then advance frames so the current state's update runs.
 */
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.FsmSystem;
using Xunit;

namespace Game.Tests
{
    public class FsmTests
    {
        [Fact]
        public void TestFsmSystem2_K_and_L_enter_state_1_and_state_2()
        {
            var logs = new List<string>();
            void OnLog(string message, string stack, LogType type) => logs.Add(message);
            // Log output is captured as it is written; the handler is removed in finally, so later
            // tests' logs do not land in this list.
            Application.logMessageReceived += OnLog;
            try
            {
                Play.Scene(Host.TestFsmSystem2Scene.Build);
                Input.PressKey(KeyCode.K);
                Play.Frames();
                Assert.Equal(new[] { "Enter State: State 1" }, logs);
                Input.PressKey(KeyCode.L);
                Play.Frames();
                Assert.Equal(new[] { "Enter State: State 1", "Enter State: State 2" }, logs);
            }
            finally
            {
                Application.logMessageReceived -= OnLog;
            }
        }

        [Fact]
        public void States_run_enter_update_exit_in_order_and_change_by_name()
        {
            var log = new List<string>();
            var a = FsmGraph.CreateComponent("a");
            var b = FsmGraph.CreateComponent("b");
            a.OnStateEnter += () => log.Add("a enter");
            a.OnStateUpdate += () => log.Add("a update");
            a.OnStateExit += () => log.Add("a exit");
            b.OnStateEnter += () => log.Add("b enter");
            var graph = new FsmGraph(a, b);
            Play.Scene(() => { });
            graph.Start();
            // Two frames give exactly two update entries for a.
            Play.Frames(2);
            // No frame passes before the assertion, so a's exit and b's enter both run inside the
            // ChangeState call, in that order.
            graph.ChangeState("b");
            Assert.Equal(new[] { "a enter", "a update", "a update", "a exit", "b enter" }, log);
            Assert.Same(b, graph.CurrentState);
        }

        [Fact]
        public void A_transition_fires_only_when_its_check_passes()
        {
            bool able = false, fired = false;
            var idle = new State("idle");
            var run = new State("run");
            var go = new Transition { Name = "go" };
            go.onTransitionAbleCheck.AddListener(() => able);
            go.onFire.AddListener(() => fired = true);
            var back = new Transition { Name = "back" };
            var graph = new FsmGraph();
            Play.Scene(() => { });
            // Each StateHandle maps a transition name to its target state for one source state;
            // "idle" is the starting state.
            graph.SetStates(new IState[] { idle, run, go, back }, new[]
            {
                new StateHandle { State = "idle", Handles = new List<HandleLink> { new HandleLink("go", "run") } },
                new StateHandle { State = "run", Handles = new List<HandleLink> { new HandleLink("back", "idle") } },
            }, "idle");
            graph.ChangeState("go");
            // "back" is not a handle of idle, so this request leaves the graph in idle.
            graph.ChangeState("back");
            Play.Frames(3);
            Assert.Same(idle, graph.CurrentState);
            // The "go" request stays pending while its check returns false, so neither the state
            // nor onFire changes.
            Assert.False(fired);
            able = true;
            Play.Frames();
            // Once the check passes, one frame is enough to fire the pending transition without
            // another ChangeState call.
            Assert.Same(run, graph.CurrentState);
            Assert.True(fired);
            // "back" has no check listener, so it takes effect at once, without a frame.
            graph.ChangeState("back");
            Assert.Same(idle, graph.CurrentState);
        }
    }
}
