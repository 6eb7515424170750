/*
 * Exercises the wait tokens, the frame scheduler and subjects: completion callbacks, late
 * subscription, termination, waiting in coroutines, delayed calls that live through a scene load,
 * and subscription order and disposal. Tests that need coroutines or time build an empty scene
 * with Play.Scene and step it with Play.Frames, while the subject and plain token tests run
 * without a scene.
 */
using System.Collections;
using System.Collections.Generic;
using Host;
using UnityEngine;
using VelvaLin.RxSystem;
using Xunit;

namespace Game.Tests
{
    public class CoreTokenRxTests
    {
        [Fact]
        public void Token_calls_back_on_completion_with_its_result_and_at_once_when_already_complete()
        {
            var calls = new List<string>();
            var token = new WaitToken<int>();
            token.Done(r => calls.Add("done " + r));
            token.OnComplete += wt => calls.Add("event " + wt.Result);
            Assert.Empty(calls);

            token.Resolve(7);
            // Both callbacks run at Resolve, in the order they were added: the Done callback, then
            // the OnComplete handler.
            Assert.Equal(new[] { "done 7", "event 7" }, calls);

            // Added after completion, this callback runs at once with the stored result 7, so it
            // becomes the third entry.
            token.WhenComplete(r => calls.Add("late " + r));
            Assert.Equal("late 7", calls[2]);

            // A token built from a finished token is done from the start and takes its value, 3.
            var follower = new WaitToken<int>(new WaitToken<int>(3));
            Assert.True(follower.isDone);
            Assert.Equal(3, follower.Value);
        }

        [Fact]
        public void Terminated_token_never_calls_back_nor_runs_its_delayed_action()
        {
            MonoBehaviour owner = null;
            Play.Scene(() => owner = Build.Add<MonoBehaviour>("Owner"));
            var calls = new List<string>();

            var token = new WaitToken<bool>();
            token.AddEventListener(wt => calls.Add("before"));
            token.TerminateToken();
            // After TerminateToken, setting data neither completes the token nor calls listeners,
            // whether they were added before or after.
            token.SetData(true);
            token.AddEventListener(wt => calls.Add("after"));
            Assert.Empty(calls);
            Assert.False(token.isDone);

            var delayed = new WaitToken(owner);
            // The first action runs at once and the second after 0.5 s; terminating after 10
            // frames, before the delay ends, drops only "end", while the untouched token still
            // runs "kept".
            delayed.StartCoroutineDelayBySeconds(0.5f, () => calls.Add("start"), () => calls.Add("end"));
            var kept = new WaitToken(owner);
            kept.StartCoroutineDelayBySeconds(0.5f, () => calls.Add("kept"));
            Play.Frames(10);
            delayed.TerminateToken();
            Play.Frames(30);
            Assert.Equal(new[] { "start", "kept" }, calls);
            Assert.True(kept.isDone);
            Assert.False(delayed.isDone);
        }

        [Fact]
        public void Yielding_a_token_in_a_coroutine_waits_until_it_completes()
        {
            Play.Scene(() => { });
            var steps = new List<string>();
            var token = new WaitToken<int>();
            IEnumerator Waiter()
            {
                // Yielding the token pauses the coroutine until the token gets its result.
                yield return token;
                steps.Add("got " + token.Result);
            }
            IEnumerator FiveFrames()
            {
                for (int i = 0; i < 5; i++)
                    yield return null;
            }

            Waiter().StartCoroutine();
            // The token ends with the coroutine, after five frames: not done after 3, done after
            // 6.
            var afterCoroutine = new WaitToken(MonoManager.Instance.StartCoroutine(FiveFrames()));
            Play.Frames(3);
            Assert.Empty(steps);
            Assert.False(afterCoroutine.isDone);

            token.SetResult(4);
            Play.Frames(3);
            Assert.Equal(new[] { "got 4" }, steps);
            Assert.True(afterCoroutine.isDone);
        }

        [Fact]
        public void MonoManager_runs_next_frame_and_delayed_actions_across_a_scene_load()
        {
            Play.Scene(() => { });
            var calls = new List<string>();
            // With no delay the action runs on the next frame; the second call waits one second.
            MonoManager.Invoke(() => calls.Add("next frame"));
            MonoManager.Invoke(1f, () => calls.Add("after 1s"));
            Assert.Empty(calls);
            Play.Frames();
            Assert.Equal(new[] { "next frame" }, calls);

            Play.Scene(() => { });
            // One frame plus 58 more is still short of the delay, and two further frames reach it;
            // the call survives the scene load in between.
            Play.Frames(58);
            Assert.Single(calls);
            Play.Frames(2);
            Assert.Equal(new[] { "next frame", "after 1s" }, calls);
        }

        [Fact]
        public void Subject_sends_to_subscribers_in_order_and_not_after_dispose()
        {
            var got = new List<string>();
            var subject = new Subject<int>();
            var first = subject.Subscribe(v => got.Add("a" + v));
            subject.Subscribe(v => got.Add("b" + v));

            subject.OnNext(1);
            subject.Send(2);
            subject.Publish(3);
            // OnNext, Send and Publish deliver alike, each value going to the subscribers in the
            // order they subscribed.
            Assert.Equal(new[] { "a1", "b1", "a2", "b2", "a3", "b3" }, got);

            // Disposing one subscription removes only that subscriber, so 4 reaches "b" alone,
            // making 7 entries.
            first.Dispose();
            subject.Send(4);
            Assert.Equal("b4", got[^1]);
            Assert.Equal(7, got.Count);

            // Disposing the subject stops delivery to every remaining subscriber.
            subject.Dispose();
            subject.Send(5);
            Assert.Equal(7, got.Count);

            // A subject built with a value sends it to each new subscriber as soon as it
            // subscribes.
            var withValue = new Subject<bool>(true);
            withValue.Subscribe(v => got.Add("initial " + v));
            Assert.Equal("initial True", got[^1]);
        }
    }
}
