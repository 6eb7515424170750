// Stand-in for UnityEngine.EventSystems (EventSystem, UIBehaviour, event data, RaycastResult) (Unity UI; not available off Unity): raycasts UI Graphics on screen rectangles.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here. Unity's BaseEventData keeps it and exposes
        /// the current input module and selected object, which this stub lacks.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; } = -1;
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public bool dragging { get; set; }
        public bool useDragThreshold { get; set; } = true;
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance;
        public int index;
        public int depth;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
        public bool isValid => gameObject != null;
        public override string ToString() => gameObject == null ? "" : $"Name: {gameObject.name}\nscreenPosition: {screenPosition}\nindex: {index}\ndepth: {depth}";
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        public static EventSystem current => systems.Count > 0 ? systems[0] : null;

        protected override void OnEnable() { base.OnEnable(); systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); base.OnDisable(); }

        /// <summary>
        /// This raycasts afresh from the mouse, or from the touch at index pointerId. Unity instead
        /// asks the current input module whether that pointer's last raycast hit anything.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            Vector2 pos = pointerId >= 0 && pointerId < Input.touchCount ? Input.GetTouch(pointerId).position : (Vector2)Input.mousePosition;
            var results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = pos, pointerId = pointerId }, results);
            return results.Count > 0;
        }

        /// <summary>
        /// This walks Graphic components under the scene roots directly instead of going through
        /// raycaster components, so only UI Graphics can be hit. Unity also gathers results from
        /// physics raycasters.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var hits = new List<(Graphic g, int order, bool overlay, float camDepth, int sorting, Vector3 world)>();
            int order = 0;
            void Walk(Transform t)
            {
                if (!t.gameObject.activeInHierarchy) return;
                foreach (var g in t.gameObject.GetComponents<Graphic>())
                {
                    order++;
                    if (g is TMPro.TextMeshPro || !g.isActiveAndEnabled || !g.raycastTarget || !(g.transform is RectTransform rt)) continue;
                    var root = Canvas.RootOf(g.transform, out var sortingCanvas);
                    root?.SyncRoot();
                    var cam = Canvas.EventCamera(root);
                    if (root != null && root.renderMode == RenderMode.WorldSpace && cam == null) continue;
                    if (!RectTransformUtility.ScreenToWorld(rt, eventData.position, cam, out var world) || !rt.rect.Contains((Vector2)rt.InverseTransformPoint(world))) continue;
                    if (!CanvasGroup.Allows(g.transform, cg => cg.blocksRaycasts)) continue;
                    hits.Add((g, order, cam == null, cam == null ? 0 : cam.depth, sortingCanvas == null ? 0 : sortingCanvas.sortingOrder, world));
                }
                for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i));
            }
            foreach (var r in Engine.Roots) Walk(r.transform);
            hits.Sort((a, b) =>
            {
                if (a.overlay != b.overlay) return a.overlay ? -1 : 1;
                if (a.camDepth != b.camDepth) return b.camDepth.CompareTo(a.camDepth);
                if (a.sorting != b.sorting) return b.sorting.CompareTo(a.sorting);
                return b.order.CompareTo(a.order);
            });
            for (int i = 0; i < hits.Count; i++)
                raycastResults.Add(new RaycastResult
                {
                    gameObject = hits[i].g.gameObject, index = i, depth = hits[i].order, sortingOrder = hits[i].sorting,
                    worldPosition = hits[i].world, screenPosition = eventData.position,
                });
        }
    }
}
