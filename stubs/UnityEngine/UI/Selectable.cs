// Stand-in for UnityEngine.UI.Selectable, Button, Toggle and Slider (Unity UI; not available off Unity): pointer handling, interactable (with CanvasGroups), events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        bool m_Interactable = true;
        [NonSerialized] bool pointerInside, pointerDown;
        public Transition transition { get; set; } = Transition.ColorTint;
        public Graphic targetGraphic { get; set; }
        public bool interactable
        {
            get => m_Interactable;
            set { if (m_Interactable == value) return; m_Interactable = value; Refresh(false); }
        }

        public virtual bool IsInteractable() => m_Interactable && CanvasGroup.Allows(transform, g => g.interactable);

        /// <summary>
        /// Selected is never produced here, because this stub has no event-system selection or
        /// keyboard navigation, unlike Unity's Selectable.
        /// </summary>
        protected SelectionState currentSelectionState
            => !IsInteractable() ? SelectionState.Disabled : pointerDown ? SelectionState.Pressed : pointerInside ? SelectionState.Highlighted : SelectionState.Normal;

        void Refresh(bool instant) { if (IsActive()) DoStateTransition(currentSelectionState, instant); }

        protected override void Awake() { if (targetGraphic == null) targetGraphic = GetComponent<Graphic>(); }
        protected override void OnEnable() { base.OnEnable(); Refresh(true); }
        protected override void OnDisable() { pointerInside = pointerDown = false; base.OnDisable(); }

        /// <summary>
        /// This stub changes no visuals, unlike Unity, where the default ColorTint transition tints
        /// targetGraphic.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant) { }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            pointerDown = true;
            Refresh(false);
        }
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            pointerDown = false;
            Refresh(false);
        }
        public virtual void OnPointerEnter(PointerEventData eventData) { pointerInside = true; Refresh(false); }
        public virtual void OnPointerExit(PointerEventData eventData) { pointerInside = false; Refresh(false); }

        internal bool MayAct(PointerEventData e) => e.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable();
    }

    /// <summary>
    /// Unity's Button also clicks on the submit input, but this stub reacts only to pointer clicks.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData) { if (MayAct(eventData)) m_OnClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (notify) onValueChanged.Invoke(value);
        }

        public virtual void OnPointerClick(PointerEventData eventData) { if (MayAct(eventData)) isOn = !isOn; }
    }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float m_MinValue, m_MaxValue = 1f, m_Value;
        bool m_WholeNumbers;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }
        public float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (notify) onValueChanged.Invoke(v);
        }

        /// <summary>
        /// This maps the pointer only left to right across the slider's own rect, while Unity maps
        /// it along the fill or handle container in the slider's direction.
        /// </summary>
        void DragTo(PointerEventData e)
        {
            var rt = transform as RectTransform;
            var cam = Canvas.EventCamera(Canvas.RootOf(transform, out _));
            if (rt == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, e.position, cam, out var local)) return;
            var r = rt.rect;
            float t = r.width > 0 ? Mathf.Clamp01((local.x - r.xMin) / r.width) : 0f;
            Set(Mathf.Lerp(m_MinValue, m_MaxValue, t), true);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!MayAct(eventData)) return;
            base.OnPointerDown(eventData);
            DragTo(eventData);
        }
        public virtual void OnDrag(PointerEventData eventData) { if (MayAct(eventData)) DragTo(eventData); }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
    }
}
