/*
 * Routes window open and close requests to an optional WindowAnim, passing it the Window component
 * found on the view object. With no animation, the animated calls finish at once and the immediate
 * calls do nothing. ForeachDeep walks a transform hierarchy recursively for callers that need
 * every descendant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
    /// <summary>Runs a window's animation on its view object; without an animation the view is at once in its end state.</summary>
    public static class WindowExtensions
    {
        public static void RunWindowAnimOpen(this GameObject viewObject, WindowAnim windowAnim, float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished)
        {
            if (windowAnim == null)
                onFinished?.Invoke();
            else
                windowAnim.Open(viewObject.GetComponent<Window>(), duration, ignoreTimeScale, parameters, onFinished);
        }

        public static void RunWindowAnimOpenImmediate(this GameObject viewObject, WindowAnim windowAnim, Dictionary<object, object> parameters)
        {
            if (windowAnim != null)
                windowAnim.OpenImmediate(viewObject.GetComponent<Window>(), parameters);
        }

        public static void RunWindowAnimClose(this GameObject viewObject, WindowAnim windowAnim, float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished)
        {
            if (windowAnim == null)
                onFinished?.Invoke();
            else
                windowAnim.Close(viewObject.GetComponent<Window>(), duration, ignoreTimeScale, parameters, onFinished);
        }

        public static void RunWindowAnimCloseImmediate(this GameObject viewObject, WindowAnim windowAnim, Dictionary<object, object> parameters)
        {
            if (windowAnim != null)
                windowAnim.CloseImmediate(viewObject.GetComponent<Window>(), parameters);
        }

        /// <summary>Visits the component's transform (if includeSelf) and every transform under it, depth first; inactive ones only if includeInactive.</summary>
        public static void ForeachDeep(this Component component, Action<Transform> action, bool includeSelf, bool includeInactive)
        {
            var root = component.transform;
            if (includeSelf)
                action(root);
            // Each child and its whole subtree are visited before the child's later siblings. An
            // inactive child is skipped together with its subtree, whatever its children's own
            // state.
            for (int i = 0; i < root.childCount; i++)
            {
                var child = root.GetChild(i);
                // activeSelf ignores the parents' state, but the recursion has already stopped at
                // any inactive parent.
                if (includeInactive || child.gameObject.activeSelf)
                    ForeachDeep(child, action, true, includeInactive);
            }
        }
    }
}
