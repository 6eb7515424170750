using UnityEngine;
using UnityEngine.EventSystems;

namespace VelvaLin.TabSystem
{
    public enum ETabState
    {
        Normal,
        Selected
    }

    /// <summary>A part of a tab view that shows the tab view's state: the TabView sets its tabState and calls OnTabViewTransition.</summary>
    public abstract class TabMatcher : MonoBehaviour
    {
        /// <summary>
        /// TabView sets this just before each OnTabViewTransition call.
        /// </summary>
        public ETabState tabState;
        /// <summary>
        /// TabView assigns this in Bind or Awake, so it is null before the view's Awake.
        /// </summary>
        protected internal TabView tabView;

        public abstract void OnTabViewTransition();

        protected virtual void Reset()
        {
        }
    }

    public abstract class TabButton : TabMatcher, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            // The button must be in the view's tabs, since its index is looked up by reference.
            tabView.OpenTab(tabView.GetIndexByTabButton(this));
        }
    }

    public abstract class TabContent : TabMatcher
    {
    }

    /// <summary>Moves things when the tab view opens a tab; tabPrevious is the tab that was open before.</summary>
    public abstract class TabMotor : TabMatcher
    {
        /// <summary>
        /// TabView sets this just before each transition, to the tab that was open before the call.
        /// </summary>
        protected internal TabData tabPrevious;

        public virtual void OnTabViewAddTab(TabData tabData, int index)
        {
        }

        public virtual void OnTabViewRemoveTab(TabData tabData, int index)
        {
        }
    }

    /// <summary>
    /// This holds its view by a serialized reference and is never bound by TabView.
    /// </summary>
    public abstract class TabInteractive : MonoBehaviour
    {
        [SerializeField] protected TabView tabView;
    }
}
