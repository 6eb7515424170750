using System;
using UnityEngine.Events;

namespace VelvaLin.GroupButtonSystem
{
    [Serializable] public partial class GroupButtonEvent
    {
        /// <summary>
        /// Callback khi user bấm vào button và chuẩn bị được Select.
        /// </summary>
        public GroupButtonUnityEvent m_OnSelect;
        
        /// <summary>
        /// Callback khi đã Select button.
        /// </summary>
        public GroupButtonUnityEvent m_OnSelected;

        /// <summary>
        /// Callback khi user bấm lại vào button đã được Select.
        /// </summary>
        public GroupButtonUnityEvent m_onSelectedAgain;
        
        /// <summary>
        /// Callback khi đã UnSelect button.
        /// </summary>
        public GroupButtonUnityEvent m_OnUnSelected;
    }
}
