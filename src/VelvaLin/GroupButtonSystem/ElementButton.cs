/*
 * Extends the UI Button with a selection flag, m_state, which a grouping component reads and sets
 * through the public Transition methods. Unity's visual state changes arrive in DoStateTransition,
 * and on Normal it reapplies m_state through UpdateState. The pointer overrides drop events while
 * the button is not interactable, and they turn non-left clicks into a deselect instead of a
 * click.
 */
namespace VelvaLin.GroupButtonSystem
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    [Serializable]
    public class ElementButton : Button
    {
        public enum ELState
        {
            Select = 0,
            Selected = 1,
            UnSelected = 3
        }

        private bool m_interactableOld;
        /// <summary>
        /// Selection flag read by the group. After UpdateState or TransitionToNormal, a Select
        /// value becomes UnSelected, so only Selected and UnSelected persist.
        /// </summary>
        public ELState m_state;

        /// <summary>
        /// The base transition runs first. Only the Normal case touches m_state, so a Selected
        /// button stays Selected while it is hovered or pressed.
        /// </summary>
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            switch (state)
            {
                case SelectionState.Normal:
                    this.UpdateState();
                    break;

                case SelectionState.Highlighted:
                    this.TransitionToHighLighted();
                    break;

                case SelectionState.Pressed:
                    this.TransitionToPressed();
                    break;

                case SelectionState.Disabled:
                    this.TransitionToDisabled();
                    break;
            }
        }

        public bool IsCancelEventSelect { get; set; }

        /// <summary>
        /// Reapplies m_state when the object becomes enabled, so a button marked Selected in the
        /// Inspector stays Selected once it is interactable.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            this.m_interactableOld = this.interactable;
            this.OnInteractableChanged();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (!this.interactable) return;

            // Right or middle clicks, and any click while IsCancelEventSelect is set, clear the
            // selection and skip the base call, so onClick is not raised.
            if (this.IsCancelEventSelect || eventData.button != PointerEventData.InputButton.Left)
            {
                this.TransitionToNormal();
                return;
            }
            base.OnPointerClick(eventData);
        }

        /// <summary>
        /// Non-left presses also deselect here, before any click arrives.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!this.interactable) return;

            if (eventData.button != PointerEventData.InputButton.Left)
            {
                this.TransitionToNormal();
                return;
            }
            base.OnPointerDown(eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (!this.interactable) return;

            if (eventData.button != PointerEventData.InputButton.Left)
            {
                this.TransitionToNormal();
                return;
            }
            base.OnPointerUp(eventData);
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (!this.interactable) return;
            base.OnPointerEnter(eventData);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            if (!this.interactable) return;
            base.OnPointerExit(eventData);
        }

        private void OnInteractableChanged()
        {
            if (!this.interactable)
                this.TransitionToDisabled();
            else
                this.UpdateState();
        }

        /// <summary>
        /// Select and UnSelected both go to TransitionToNormal, which stores UnSelected; Selected
        /// goes to TransitionToSelected, which stores Selected again.
        /// </summary>
        public void UpdateState()
        {
            switch (this.m_state)
            {
                case ELState.Select:
                    this.TransitionToNormal();
                    break;

                case ELState.Selected:
                    this.TransitionToSelected();
                    break;

                case ELState.UnSelected:
                    this.TransitionToNormal();
                    break;
            }
        }

        private void ResetAllTrigger()
        {
        }

        public void TransitionToPressed()
        {
            this.ResetAllTrigger();
        }

        /// <summary>
        /// Only sets the flag. GroupButton calls it directly to deselect a button without raising
        /// its own event.
        /// </summary>
        public void TransitionToNormal()
        {
            this.ResetAllTrigger();
            this.m_state = ELState.UnSelected;
        }

        public void TransitionToSelected()
        {
            this.ResetAllTrigger();
            this.m_state = ELState.Selected;
        }

        public void TransitionToDisabled()
        {
        }

        public void TransitionToHighLighted()
        {
            this.ResetAllTrigger();
        }
    }
}
