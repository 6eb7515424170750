/*
 * Treats the ElementButton components under this object as one group and keeps their selection
 * flags consistent with a single or multiple selection mode. Every operation re-queries the
 * buttons through GetAllButton, so the group keeps no list of its own and indexes follow hierarchy
 * order. Each Select or UnSelect has a _NoFireEvent twin that changes the same flags without
 * invoking m_event, and Start uses those twins to set up the initial selection silently.
 */
namespace VelvaLin.GroupButtonSystem {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class GroupButton : MonoBehaviour {

        public enum SelectMode {
            Single,
            Multiple,
        }

        [SerializeField]
        private SelectMode m_selectMode;
        [SerializeField]
        private ElementButton m_selectOnStart;

        [Header("Press again to cancel select")]
        public bool m_clickAgainToUnSelect;

        public bool m_onlyFirstLayer;

        /// <summary>
        /// Optional. When set, it is invoked with the affected button and whether that button is
        /// now selected.
        /// </summary>
        public GroupButtonEvent m_event;

        private bool m_hasSelectOnStart;

        /// <summary>
        /// If any button is already Selected, the first one found is kept and, in Single mode, the
        /// rest are cleared; otherwise m_selectOnStart is selected. For example, with buttons A, B
        /// and C where B and C start Selected in Single mode, B stays Selected and C becomes
        /// UnSelected.
        /// </summary>
        void Start() {
            foreach(var elb in this.GetAllButton()) {
                if (elb.m_state == ElementButton.ELState.Selected) {
                    this.m_hasSelectOnStart = true;
                }
            }

            foreach(var elb in this.GetAllButton()) {
                if (!this.m_hasSelectOnStart) {
                    if (this.m_selectOnStart != null && this.m_selectOnStart == elb) {
                        this.Select_NoFireEvent(elb);
                        break;
                    }
                }
                else {
                    if (elb.m_state == ElementButton.ELState.Selected) {
                        if (this.m_selectMode == SelectMode.Single) this.UnSelectAll_NoFireEvent(elb);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// GetComponentsInChildren walks the hierarchy depth first and by default skips inactive
        /// objects, so indexes shift when buttons are toggled active. m_onlyFirstLayer keeps only
        /// direct children.
        /// </summary>
        List<ElementButton> GetAllButton() {
            if (this.m_onlyFirstLayer) {
                return this.GetComponentsInChildren<ElementButton>()
                    .Where(it => it.transform.parent == this.transform).ToList();
            }

            ElementButton[] elbs = this.GetComponentsInChildren<ElementButton>();
            Debug.Log($"elbs.Length {elbs.Length}");
            foreach (var item in elbs)
                Debug.Log(item.transform.parent.name);
            return elbs.ToList();
        }

        public void Select(int index) {
            // The index goes straight into the list, so an out-of-range value throws, unlike
            // GetButtonAt, which returns null.
            this.Select(this.GetAllButton()[index]);
        }
        public void Select(ElementButton elementButton) {
            // Captured before anything changes, so the toggle check and the event argument both
            // use the previous state.
            var isSelected = elementButton.m_state == ElementButton.ELState.Selected;
            // In Single mode the other buttons are cleared through the private UnSelectAll, which
            // raises no event for them.
            if (this.m_selectMode == SelectMode.Single) this.UnSelectAll(elementButton);
            if (this.m_clickAgainToUnSelect && isSelected) this.UnSelect_NoFireEvent(elementButton);
            else elementButton.TransitionToSelected();

            if (m_event != null) m_event.Invoke(elementButton, !isSelected);
        }

        public void UnSelect(ElementButton elementButton) {
            elementButton.TransitionToNormal();
            if (m_event != null) m_event.Invoke(elementButton, false);
        }

        public void SelectAll() {
            // In Single mode each Select clears the previous one, so only the last button ends up
            // selected. With m_clickAgainToUnSelect, buttons that were already selected are
            // toggled off.
            this.GetAllButton().ForEach(it => this.Select(it));
        }

        private void UnSelectAll(ElementButton ignore) {
            this.GetAllButton().FindAll(it => it != ignore).ForEach(it => it.TransitionToNormal());
        }

        public void UnSelectAll() {
            // Raises the event with false for every button, including buttons that were not
            // selected.
            this.GetAllButton().ForEach(it => this.UnSelect(it));
        }

        public void Select_NoFireEvent(int index) {
            this.Select_NoFireEvent(this.GetAllButton()[index]);
        }
        public void Select_NoFireEvent(ElementButton elementButton) {
            var isSelected = elementButton.m_state == ElementButton.ELState.Selected;
            if (this.m_selectMode == SelectMode.Single) this.UnSelectAll_NoFireEvent(elementButton);
            if (this.m_clickAgainToUnSelect && isSelected)
                this.UnSelect_NoFireEvent(elementButton);
            else elementButton.TransitionToSelected();
        }

        public void UnSelect_NoFireEvent(ElementButton elementButton) {
            elementButton.TransitionToNormal();
        }

        public void SelectAll_NoFireEvent() {
            this.GetAllButton().ForEach(it => this.Select_NoFireEvent(it));
        }

        private void UnSelectAll_NoFireEvent(ElementButton ignore) {
            this.GetAllButton().FindAll(it => it != ignore).ForEach(it => this.UnSelect_NoFireEvent(it));
        }

        public void UnSelectAll_NoFireEvent() {
            this.GetAllButton().ForEach(it => this.UnSelect_NoFireEvent(it));
        }

        public void SetSelectMode(SelectMode selectMode) {
            this.m_selectMode = selectMode;
        }

        public ElementButton GetButtonSelected() {
            // Returns the first Selected button in hierarchy order, or null when none is selected.
            // GetButtonSelect does the same.
            return this.GetAllButton().Find(it => it.m_state == ElementButton.ELState.Selected);
        }

        public IEnumerable<ElementButton> GetButtonsSelected() {
            return this.GetAllButton().FindAll(it => it.m_state == ElementButton.ELState.Selected);
        }

        public ElementButton GetButtonSelect() {
            return this.GetAllButton().Find(it => it.m_state == ElementButton.ELState.Selected);
        }

        public ElementButton GetButtonAt(int index) {
            return this.GetAllButton().ElementAtOrDefault(index);
        }

        public void Select(Predicate<ElementButton> predicate) {
            ElementButton elb = this.GetAllButton().Find(predicate);
            if (elb != null) this.Select(elb);
        }

        public void Select_NoFireEvent(Predicate<ElementButton> predicate) {
            ElementButton elb = this.GetAllButton().Find(predicate);
            if (elb != null) this.Select_NoFireEvent(elb);
        }

        public int CountButton => this.GetAllButton().Count;

        public int IndexOfFirstSelected() {
            // Returns -1 when no button is selected.
            return this.GetAllButton().FindIndex(elb => elb.m_state == ElementButton.ELState.Selected);
        }
    }
}
