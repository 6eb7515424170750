using UnityEngine;

namespace VelvaLin.AudioSystem
{
    /// <summary>Marks a field holding an AudioGroup id of the AudioDatabase (the editor shows a group picker).</summary>
    public class AudioGroupIdFieldAttribute : PropertyAttribute
    {
    }
}
