/*
 * Wraps a Unity AudioSource with a Stop, Playing or Pausing state, which the play methods set
 * alongside the matching source calls. Each frame, Update moves a Playing controller to Stop once
 * the source has finished, so InUse turns false. While timeScale is 0, Update unpauses the source
 * instead. Destroying the component removes it from AudioSourceControllerPool. CreateAudioSource
 * builds a standalone source at a position and starts it playing.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace VelvaLin.AudioSystem
{
    public class AudioSourceController : MonoBehaviour
    {
        [SerializeField] private AudioSource audioSource;

        /// <summary>
        /// Not serialized, so every instance starts as Stop and InUse stays false until Play or
        /// UnPause runs.
        /// </summary>
        [NonSerialized] protected State state = State.Stop;

        public AudioSource AudioSource { get { return audioSource; } }
        /// <summary>
        /// Pausing also counts as in use; only Stop frees the controller.
        /// </summary>
        public bool InUse { get { return state != State.Stop; } }

        private void OnDestroy() => AudioSourceControllerPool.RemoveFromPool(this);

        private void Update()
        {
            if(state == State.Playing)
            {
                // With timeScale at 0 the end-of-clip check is skipped, so a playing controller is
                // never stopped here in that state.
                if(Time.timeScale == 0)
                {
                    UnPause();
                }
                else if(!audioSource.isPlaying)
                {
                    Stop();
                }
            }
        }

        public void Play()
        {
            audioSource.Play();
            state = State.Playing;
        }

        public void Pause()
        {
            audioSource.Pause();
            state = State.Pausing;
        }

        public void UnPause()
        {
            audioSource.UnPause();
            state = State.Playing;
        }

        public void Stop()
        {
            audioSource.Stop();
            state = State.Stop;
        }

        /// <summary>
        /// Restarts through Play normally, but uses UnPause when timeScale is 0, matching the
        /// branch Update takes.
        /// </summary>
        public void PlayFromStart()
        {
            if(Time.timeScale == 0)
                UnPause();
            else
                Play();
        }

        public AudioClip AudioClip
        {
            get
            {
                return audioSource.clip;
            }
            set
            {
                audioSource.clip = value;
            }
        }

        public bool Loop
        {
            get
            {
                return audioSource.loop;
            }
            set
            {
                audioSource.loop = value;
            }
        }

        public float AudioClipLength
        {
            get
            {
                // Needs a clip assigned; a null clip throws here.
                return audioSource.clip.length;
            }
        }

        public AudioMixerGroup OutputAudioMixerGroup
        {
            get
            {
                return audioSource.outputAudioMixerGroup;
            }
            set
            {
                audioSource.outputAudioMixerGroup = value;
            }
        }

        /// <summary>A new source of its own at the position, playing the clip on the group.</summary>
        public static AudioSourceController CreateAudioSource(AudioMixerGroup audioMixerGroup, AudioClip audioClip, float volume, Vector3 position)
        {
            GameObject go = new GameObject("AudioSource " + audioClip.name);
            go.transform.position = position;
            AudioSourceController controller = go.AddComponent<AudioSourceController>();
            // The source must be attached before the property setters below, since they all write
            // through the audioSource field.
            SetAudioSource(controller, go.AddComponent<AudioSource>());
            controller.OutputAudioMixerGroup = audioMixerGroup;
            controller.AudioClip = audioClip;
            controller.audioSource.volume = volume;
            // State becomes Playing, so Update stops the controller after the clip ends; the
            // GameObject itself remains.
            controller.Play();
            return controller;
        }

        internal static void SetAudioSource(AudioSourceController controller, AudioSource audioSource)
        {
            controller.audioSource = audioSource;
        }

        public enum State
        {
            Stop,
            Playing,
            Pausing,
        }
    }
}
