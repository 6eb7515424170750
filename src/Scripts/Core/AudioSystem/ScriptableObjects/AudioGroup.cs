/*
 * Describes one audio group: a numeric id, a name and the audio mixer group it routes to. It is
 * serialized inside other assets, such as the list in AudioDatabase, and exposes its fields
 * read-only.
 */
using System;

using UnityEngine;
using UnityEngine.Audio;

namespace VelvaLin.AudioSystem
{
    [Serializable]
    public class AudioGroup
    {
        [SerializeField] private long id;
        [SerializeField] private string name;
        [SerializeField] private AudioMixerGroup audioMixerGroup;

        #region Property Name

        /// <summary>
        /// These strings must match the private field names exactly, since they refer to them by
        /// text.
        /// </summary>
        public const string fn_id = "id";
        public const string fn_name = "name";
        public const string fn_audioMixerGroup = "audioMixerGroup";

        #endregion

        #region Id, Name, AudioMixerGroup

        public long Id => id;
        public string Name => name;
        public AudioMixerGroup AudioMixerGroup => audioMixerGroup;

        #endregion
    }
}
