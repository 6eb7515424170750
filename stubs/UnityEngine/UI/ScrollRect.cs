// Stand-in for UnityEngine.UI.ScrollRect (Unity UI; not available off Unity): content dragging, inertia, clamped bounds and normalized positions.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Content is always hard-clamped to the viewport here, as with Unity's Clamped movement type,
    /// while Unity's default Elastic type lets content overshoot and spring back. This stub also
    /// has no scroll-wheel handling, scrollbars or onValueChanged event, all of which Unity's
    /// ScrollRect has.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;

        [NonSerialized] Vector2 m_Velocity, pointerStart, contentStart, prevPosition, storedNormalized;
        [NonSerialized] bool dragging;

        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public void StopMovement() => m_Velocity = Vector2.zero;

        static float At(Vector3 v, int axis) => axis == 0 ? v.x : v.y;
        static Vector2 With(Vector2 v, int axis, float f) => axis == 0 ? new Vector2(f, v.y) : new Vector2(v.x, f);

        RectTransform ViewRect => viewport != null ? viewport : (RectTransform)transform;

        void Bounds(int axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize)
        {
            var view = ViewRect;
            var r = view.rect;
            viewMin = axis == 0 ? r.xMin : r.yMin;
            viewSize = axis == 0 ? r.width : r.height;
            var corners = new Vector3[4];
            content.GetWorldCorners(corners);
            float min = float.MaxValue, max = float.MinValue;
            foreach (var c in corners) { float v = At(view.InverseTransformPoint(c), axis); min = Math.Min(min, v); max = Math.Max(max, v); }
            contentMin = min;
            contentSize = max - min;
        }

        float ViewToContentParent(int axis)
        {
            float v = At(ViewRect.lossyScale, axis), p = content.parent == null ? 1f : At(content.parent.lossyScale, axis);
            return p == 0 ? 1f : v / p;
        }

        float GetNormalized(int axis)
        {
            if (content == null) return At(storedNormalized, axis);
            Bounds(axis, out var vMin, out var vSize, out var cMin, out var cSize);
            if (cSize <= vSize) return vMin > cMin ? 1f : 0f;
            return (vMin - cMin) / (cSize - vSize);
        }

        void SetNormalized(float value, int axis)
        {
            if (content == null) { storedNormalized = With(storedNormalized, axis, value); return; }
            Bounds(axis, out var vMin, out var vSize, out var cMin, out var cSize);
            float delta = vMin - value * (cSize - vSize) - cMin;
            var p = content.anchoredPosition;
            content.anchoredPosition = With(p, axis, At(p, axis) + delta * ViewToContentParent(axis));
        }

        public float horizontalNormalizedPosition { get => GetNormalized(0); set => SetNormalized(value, 0); }
        public float verticalNormalizedPosition { get => GetNormalized(1); set => SetNormalized(value, 1); }
        public Vector2 normalizedPosition
        {
            get => new Vector2(GetNormalized(0), GetNormalized(1));
            set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
        }

        float ClampOffset(int axis, float shiftInView)
        {
            Bounds(axis, out var vMin, out var vSize, out var cMin, out var cSize);
            cMin += shiftInView;
            if (cSize <= vSize) return vMin + (vSize - cSize) * At(content.pivot, axis) - cMin;
            if (cMin > vMin) return vMin - cMin;
            if (cMin + cSize < vMin + vSize) return vMin + vSize - (cMin + cSize);
            return 0f;
        }

        void MoveContent(Vector2 target, bool clamp)
        {
            var p = content.anchoredPosition;
            for (int axis = 0; axis < 2; axis++)
            {
                if (!(axis == 0 ? horizontal : vertical)) continue;
                float k = ViewToContentParent(axis), v = At(target, axis);
                if (clamp)
                {
                    float off = ClampOffset(axis, (v - At(p, axis)) / k) * k;
                    if (off != 0f) { v += off; m_Velocity = With(m_Velocity, axis, 0f); }
                }
                p = With(p, axis, v);
            }
            content.anchoredPosition = p;
        }

        bool ViewPoint(PointerEventData e, out Vector2 local)
            => RectTransformUtility.ScreenPointToLocalPointInRectangle(ViewRect, e.position, Canvas.EventCamera(Canvas.RootOf(transform, out _)), out local);

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) m_Velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            if (!ViewPoint(eventData, out pointerStart)) return;
            contentStart = prevPosition = content.anchoredPosition;
            dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            if (!ViewPoint(eventData, out var local)) return;
            var d = local - pointerStart;
            MoveContent(new Vector2(contentStart.x + d.x * ViewToContentParent(0), contentStart.y + d.y * ViewToContentParent(1)), true);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) dragging = false;
        }

        protected override void OnDisable() { dragging = false; m_Velocity = Vector2.zero; base.OnDisable(); }

        protected virtual void LateUpdate()
        {
            if (content == null) return;
            float dt = Time.unscaledDeltaTime;
            if (dt <= 0f) return;
            var pos = content.anchoredPosition;
            if (!dragging)
            {
                var v = m_Velocity;
                for (int axis = 0; axis < 2; axis++)
                {
                    float a = inertia ? At(v, axis) * Mathf.Pow(decelerationRate, dt) : 0f;
                    if (Mathf.Abs(a) < 1f) a = 0f;
                    v = With(v, axis, a);
                    pos = With(pos, axis, At(pos, axis) + a * dt);
                }
                m_Velocity = v;
                MoveContent(pos, true);
            }
            else if (inertia)
            {
                var nv = (content.anchoredPosition - prevPosition) / dt;
                float k = Mathf.Clamp01(dt * 10f);
                m_Velocity = new Vector2(m_Velocity.x + (nv.x - m_Velocity.x) * k, m_Velocity.y + (nv.y - m_Velocity.y) * k);
            }
            prevPosition = content.anchoredPosition;
        }
    }
}
