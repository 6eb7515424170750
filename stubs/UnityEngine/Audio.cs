// Stand-in for UnityEngine.AudioSource and AudioClip (Unity engine; not available off Unity): no sound is made; Play logs what plays, which plays until the clip's length passes.
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank placeholder for a sound that is not on this machine.</summary>
        public static AudioClip Blank(string name, float length = 1f) => new AudioClip { name = name, length = length };
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing, paused;
        float endTime, left;

        public AudioClip clip { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        /// <summary>True from Play until the clip's length has passed (real time; forever when looping), or Pause/Stop.</summary>
        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime < endTime);

        public void Play()
        {
            playing = true;
            paused = false;
            // The end time ignores pitch here; in Unity a pitch of 2 plays the clip through in
            // half its length.
            endTime = Time.unscaledTime + (clip != null ? clip.length : 0f);
            Debug.Log($"[Audio] play {(clip != null ? clip.name : "nothing")} on {(outputAudioMixerGroup != null ? outputAudioMixerGroup.name : "no group")}");
        }

        public void Pause() { paused = isPlaying; left = endTime - Time.unscaledTime; playing = false; }

        /// <summary>Goes on from where Pause left it; a playing or stopped source is left as it is.</summary>
        public void UnPause() { if (!paused) return; paused = false; playing = true; endTime = Time.unscaledTime + left; }

        public void Stop() => playing = paused = false;
    }
}
