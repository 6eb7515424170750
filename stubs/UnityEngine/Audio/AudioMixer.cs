// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerGroup (Unity engine; not available off Unity): exposed floats kept in a dictionary.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposedFloats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            exposedFloats[name] = value;
            return true;
        }

        /// <summary>False (and 0 dB) while the float was never set or was cleared.</summary>
        public bool GetFloat(string name, out float value) => exposedFloats.TryGetValue(name, out value);

        public bool ClearFloat(string name) => exposedFloats.Remove(name);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; }

        public AudioMixerGroup(AudioMixer audioMixer, string name)
        {
            this.audioMixer = audioMixer;
            this.name = name;
        }
    }
}
