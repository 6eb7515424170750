// Stand-in for Unity UI layout types (GridLayoutGroup, LayoutRebuilder, ILayoutSelfController, ListPool, DrivenRectTransformTracker) (Unity UI; not available off Unity): no layout is computed.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum DrivenTransformProperties { None = 0, SizeDeltaX = 4096, SizeDeltaY = 8192 }

    public struct DrivenRectTransformTracker
    {
        /// <summary>
        /// Both methods ignore their arguments, so no property is marked as driven; Unity locks
        /// driven properties against editing in the Inspector.
        /// </summary>
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
        public void Clear() { }
    }
}

namespace UnityEngine.UI
{
    public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
    public interface ILayoutSelfController : ILayoutController { }

    public class GridLayoutGroup : UIBehaviour { }

    public static class LayoutRebuilder
    {
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public static class ListPool<T>
    {
        static readonly Stack<List<T>> pool = new Stack<List<T>>();
        public static List<T> Get() => pool.Count > 0 ? pool.Pop() : new List<T>();
        public static void Release(List<T> toRelease) { toRelease.Clear(); pool.Push(toRelease); }
    }
}
