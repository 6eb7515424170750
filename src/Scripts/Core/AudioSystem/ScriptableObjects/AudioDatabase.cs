/*
 * Stores a serialized list of audio groups and answers lookups by group id. The first lookup
 * builds an id-keyed dictionary from the list and lifts the id sequence above the highest id
 * found; later lookups reuse that dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Audio;

namespace VelvaLin.AudioSystem
{
    [CreateAssetMenu(menuName = "ScriptableObject/AudioSystem/AudioDatabase")]
    public class AudioDatabase : ScriptableObject
    {
        /// <summary>
        /// Next id to hand out; InitIfNot keeps it greater than every id in the list.
        /// </summary>
        [SerializeField] protected long audioGroupIdSeq;
        [SerializeField] protected List<AudioGroup> listAudioGroup;

        #region Property Name

        public const string fn_audioGroupIdSeq = "audioGroupIdSeq";
        public const string fn_listAudioGroup = "listAudioGroup";

        #endregion

        /// <summary>
        /// Not serialized, so each loaded instance rebuilds its dictionary on first lookup.
        /// </summary>
        [NonSerialized] private bool initialized = false;
        [NonSerialized] private Dictionary<long, AudioGroup> dictAudioGroup;

        #region InitIfNot

        private void InitIfNot() {
            if (initialized)
                return;

            initialized = true;

            dictAudioGroup = new Dictionary<long, AudioGroup>();

            long maxAudioGroupId = 0;

            foreach (AudioGroup audioGroup in listAudioGroup) {
                // Add throws ArgumentException on a repeated id, so ids in the list must be
                // unique.
                dictAudioGroup.Add(audioGroup.Id, audioGroup);
                if (audioGroup.Id > maxAudioGroupId)
                    maxAudioGroupId = audioGroup.Id;
            }
            // Example: ids 1, 4 and 2 with a sequence of 3 give a max of 4, so the sequence
            // becomes 5; a sequence already above 4 is left alone.
            if (audioGroupIdSeq <= maxAudioGroupId)
                audioGroupIdSeq = maxAudioGroupId + 1;
        }

        #endregion

        #region GetIEnumerableAudioGroup

        /// <summary>
        /// Walks the serialized list in order without building the dictionary.
        /// </summary>
        public IEnumerable<AudioGroup> GetIEnumerableAudioGroup() {
            foreach (AudioGroup audioGroup in listAudioGroup)
                yield return audioGroup;
        }

        #endregion

        #region GetAudioGroup & GetAudioMixerGroup

        /// <summary>
        /// An unknown id yields null rather than an exception.
        /// </summary>
        public AudioGroup GetAudioGroup(long audioGroupId) {
            InitIfNot();

            if (dictAudioGroup.ContainsKey(audioGroupId))
                return dictAudioGroup[audioGroupId];
            
            return null;
        }

        public AudioMixerGroup GetAudioMixerGroup(long audioGroupId) {
            // GetAudioGroup calls InitIfNot again, which then returns at once.
            InitIfNot();
            
            AudioGroup audioGroup = GetAudioGroup(audioGroupId);
            
            if (audioGroup == null)
                return null;
            
            return audioGroup.AudioMixerGroup;
        }

        #endregion
    }
}
