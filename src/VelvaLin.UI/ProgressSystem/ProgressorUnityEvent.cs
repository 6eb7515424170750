/*
 * A UnityEvent carrying a Progressor; [Serializable] lets it be wired in the Inspector.
 */
using System;
using UnityEngine.Events;

namespace VelvaLin.UI.ProgressSystem
{
    [Serializable]
    public class ProgressorUnityEvent : UnityEvent<Progressor>
    {
    }
}
