/*
 * Holds one audio clip together with the id of the audio group it plays through, as an asset made
 * from the editor's create menu.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace VelvaLin.AudioSystem
{
    [CreateAssetMenu(menuName = "ScriptableObject/AudioSystem/AudioAsset")]
    public class AudioAsset : ScriptableObject
    {
        [SerializeField] [AudioGroupIdField] private long audioGroupId;
        [SerializeField] private AudioClip audioClip;

        #region Property Name

        /// <summary>
        /// These strings must equal the private field names above, since they name those fields as
        /// text.
        /// </summary>
        public const string fn_audioGroupId = "audioGroupId";
        public const string fn_audioClip = "audioClip";

        #endregion

        #region AudioGroupId & AudioClip

        public long AudioGroupId => audioGroupId;
        public AudioClip AudioClip => audioClip;

        #endregion

        #region SetAudioClip

        public void SetAudioClip(AudioClip audioClip) => this.audioClip = audioClip;

        #endregion

        #region Length

        /// <summary>
        /// Reads the clip's length in seconds and fails when no clip is assigned.
        /// </summary>
        public float Length => audioClip.length;

        #endregion
    }
}
