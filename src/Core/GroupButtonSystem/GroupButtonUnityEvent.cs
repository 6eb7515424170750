/*
 * Events of a button group: a UnityEvent that carries the ElementButton, and the GroupButtonEvent
 * constructor that creates all four events. Invoke then picks which of them to raise.
 */
using System;
using UnityEngine.Events;

namespace VelvaLin.GroupButtonSystem
{
    [Serializable] public class GroupButtonUnityEvent : UnityEvent<ElementButton>
    {
    }

    public partial class GroupButtonEvent
    {
        public GroupButtonEvent()
        {
            // Created here so Invoke can raise any of them without null checks.
            m_OnSelect = new GroupButtonUnityEvent();
            m_OnSelected = new GroupButtonUnityEvent();
            m_onSelectedAgain = new GroupButtonUnityEvent();
            m_OnUnSelected = new GroupButtonUnityEvent();
        }

        /// <summary>selected: the button has just been selected; else it was pressed again while selected, or unselected.</summary>
        public void Invoke(ElementButton elementButton, bool selected)
        {
            // A selection raises OnSelect, then OnSelected. With selected false, the button's
            // state decides: still Selected means it was pressed again, and any other state means
            // it was unselected.
            if (selected)
            {
                m_OnSelect.Invoke(elementButton);
                m_OnSelected.Invoke(elementButton);
            }
            else if (elementButton.m_state == ElementButton.ELState.Selected)
                m_onSelectedAgain.Invoke(elementButton);
            else
                m_OnUnSelected.Invoke(elementButton);
        }
    }
}
