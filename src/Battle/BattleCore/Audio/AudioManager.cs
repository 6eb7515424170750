/*
 * Routes the game's volume settings and sound playback through one persistent AudioManager and its
 * AudioMixer. Volumes use a 0-to-1 scale that maps linearly onto exposed mixer parameters from -80
 * dB to 0 dB; AudioSettingDI stores the same 0-to-1 values in the save game. Awake must run first:
 * it sets the static Instance, applies saved volumes, and until then the static volume calls do
 * nothing or return 0, while the playback and group lookups dereference Instance directly. Sounds
 * play on their asset's mixer group, either on a new source, on a given source, or on a pooled
 * source updated each frame.
 */
using UnityEngine;
using UnityEngine.Audio;

using VelvaLin.AudioSystem;
using VelvaLin.SaveGameSystem;

namespace VelvaLin.AudioSystem
{
    public class AudioManager : MonoBehaviour
    {
        [SerializeField] private AudioDatabase audioDatabase;
        [SerializeField] private AudioMixer audioMixer;

        /// <summary>
        /// Singleton set in Awake and cleared in OnDestroy; static members read it without their
        /// own null check unless stated.
        /// </summary>
        public static AudioManager Instance;

        static float minDb = -80f;
        static float maxDb = 0f;
        /// <summary>
        /// Never assigned or read in this class.
        /// </summary>
        static float zeroDb;

        #region SetVolume

        public static void SetVolume(VolumeType volumeType, float volume)
            => SetAudioMixerVolume(VolumeTypeUtility.ToFloatFieldInAudioMixer(volumeType), volume);

        #endregion

        #region GetVolume

        public static float GetVolume(VolumeType volumeType)
            => GetAudioMixerVolume(VolumeTypeUtility.ToFloatFieldInAudioMixer(volumeType));
        
        #endregion
        
        #region SetVolumeAndSave

        /// <summary>
        /// Applies to the mixer and writes to the save node, whereas SetVolume only touches the
        /// mixer.
        /// </summary>
        public static void SetVolumeAndSave(VolumeType volumeType, float volume) {
            SetVolume(volumeType, volume);
            AudioSettingDI.SetVolume(volumeType, volume);
        }

        #endregion

        #region AudioDatabase

        public AudioDatabase AudioDatabase => audioDatabase;

        #endregion

        #region MonoBehaviour Callbacks

        private void Awake() {
            // The first instance survives scene loads; any later duplicate destroys itself and
            // returns before touching the mixer or the pool.
            if (Instance == null) {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this) {
                Destroy(gameObject);
                return;
            }

            #region  ToolBox.AddSceneLoadedAction
            
            ToolBox.AddSceneLoadedAction(gameObject, (scene) => {});

            #endregion

            #region Load Audio Setting

            // A missing Master key reads as 1, so this branch is taken unless a negative value was
            // saved; it pushes every saved volume into the mixer.
            if (AudioSettingDI.GetVolume(VolumeType.Master) >= 0) {
                foreach (VolumeType volType in System.Enum.GetValues(typeof(VolumeType)))
                    SetVolume(volType, AudioSettingDI.GetVolume(volType));
            }
            else
                foreach (AudioGroup audioGroup in audioDatabase.GetIEnumerableAudioGroup())
                    foreach (VolumeType volType in System.Enum.GetValues(typeof(VolumeType)))
                        if (audioGroup.AudioMixerGroup.name == VolumeTypeUtility.ToFloatFieldInAudioMixer(volType))
                            SetVolume(volType, GetVolume(volType));

            #endregion
        }

        private void OnDestroy() {
            // Only the live instance releases the singleton; ClearFloat hands the Master parameter
            // back to the mixer's snapshot value.
            if (Instance == this) {
                Instance = null;
                if (audioMixer)
                    audioMixer.ClearFloat(VolumeTypeUtility.ToFloatFieldInAudioMixer(VolumeType.Master));
            }
        }

        #endregion

        #region Update

        private void Update() {
            // The pool is advanced only while an instance exists, since Update runs on the
            // singleton.
            AudioSourceControllerPool.Update();
        }

        #endregion

        #region SetVolume & GetVolume

        /// <param name="volumeValue">0.0 -> 1.0</param>
        private static void SetAudioMixerVolume(string volumeName, float volumeValue) {
            // InverseLerp clamps, so 0.5 gives -40 dB, while 1.7 gives 0 dB and -2 gives -80 dB.
            if (Instance == null)
                return;

            Instance.audioMixer.SetFloat(volumeName, Mathf.Lerp(minDb, maxDb, Mathf.InverseLerp(0, 1, volumeValue)));
        }

        private static float GetAudioMixerVolume(string volumeName) {
            if (Instance == null)
                return 0;

            // Inverse of the setter: -40 dB reads back as 0.5; the GetFloat result is not checked.
            Instance.audioMixer.GetFloat(volumeName, out float valueToDB);
            return Mathf.Clamp01(Mathf.InverseLerp(minDb, maxDb, valueToDB));
        }

        /// <summary>
        /// Enum.Parse throws for a name that is not a VolumeType member.
        /// </summary>
        public static void SetVolume(string volumeName, float volume) =>
            SetVolume((VolumeType)System.Enum.Parse(typeof(VolumeType), volumeName), volume);

        public static float GetVolume(string volumeName) =>
            GetVolume((VolumeType)System.Enum.Parse(typeof(VolumeType), volumeName));
        
        #endregion

        #region GetAudioGroup & GetAudioMixerGroup

        public static AudioGroup GetAudioGroup(long audioGroupId) => Instance.audioDatabase.GetAudioGroup(audioGroupId);
        public static AudioMixerGroup GetAudioMixerGroup(long audioGroupId) => Instance.audioDatabase.GetAudioMixerGroup(audioGroupId);
        public static AudioGroup GetAudioGroup(AudioAsset audioAsset) => Instance.audioDatabase.GetAudioGroup(audioAsset.AudioGroupId);
        public static AudioMixerGroup GetAudioMixerGroup(AudioAsset audioAsset) => Instance.audioDatabase.GetAudioMixerGroup(audioAsset.AudioGroupId);

        #endregion

        #region ValidateAudioAsset

        /// <summary>
        /// An asset whose group id maps to no mixer group is refused by every play method.
        /// </summary>
        private static bool ValidateAudioAsset(AudioAsset audioAsset)
            => Instance.audioDatabase.GetAudioMixerGroup(audioAsset.AudioGroupId) != null;

        #endregion

        #region Play & PlayOnAudioSource

        /// <summary>
        /// Spawns a new source at the main camera's position rather than reusing a pooled one;
        /// returns null when the asset is refused.
        /// </summary>
        public static AudioSourceController Play(AudioAsset audioAsset) {
            AudioSourceController controller = null;

            if (ValidateAudioAsset(audioAsset))
                controller = AudioSourceController.CreateAudioSource(
                    GetAudioMixerGroup(audioAsset),
                    audioAsset.AudioClip,
                    1,
                    Camera.main.transform.position
                    );

            return controller;
        }

        public static void PlayOnAudioSource(AudioSource audioSource, AudioAsset audioAsset) {
            if (ValidateAudioAsset(audioAsset)) {
                audioSource.outputAudioMixerGroup = GetAudioMixerGroup(audioAsset);
                audioSource.clip = audioAsset.AudioClip;
                audioSource.Play();
            }
        }

        #endregion

        #region PlayInPool, PlaySfx, PlayMusic & StopAllSounds

        /// <summary>
        /// Not serialized, so it is rebuilt lazily by PoolFolder rather than restored from the
        /// scene.
        /// </summary>
        [System.NonSerialized] private Transform poolFolder;
        /// <summary>
        /// The current music source, kept out of the pool until the next PlayMusic returns it.
        /// </summary>
        private static AudioSourceController music;

        /// <summary>The AudioManager's child that holds the pooled sources (kept across scenes with it).</summary>
        public static Transform PoolFolder {
            get {
                // Created on first access and parented to the manager, so it shares the manager's
                // survival across scenes.
                if (Instance.poolFolder == null) {
                    Instance.poolFolder = new GameObject("Pool").transform;
                    Instance.poolFolder.SetParent(Instance.transform);
                }
                return Instance.poolFolder;
            }
        }

        /// <summary>Plays the asset on its mixer group from a pooled source: an idle one reused, else a new one up to the pool's maximum.</summary>
        public static AudioSourceController PlayInPool(AudioAsset audioAsset) {
            if (!ValidateAudioAsset(audioAsset))
                return null;

            AudioSourceController controller = AudioSourceControllerPool.GetFromPool();
            // The reset comes before the group and clip are set, so it cannot undo those
            // assignments.
            AudioSystemUtility.ResetAudioSource(controller.AudioSource);
            controller.OutputAudioMixerGroup = GetAudioMixerGroup(audioAsset);
            controller.AudioClip = audioAsset.AudioClip;
            controller.Play();
            return controller;
        }

        public AudioSourceController PlaySfx(AudioAsset audioAsset) => PlayInPool(audioAsset);

        /// <summary>Plays the asset as the one looping music, stopping the music played before; its source stays out of the pool while it is the music.</summary>
        public static AudioSourceController PlayMusic(AudioAsset audioAsset) {
            // The old music goes back into the pool first, so the new track may reuse the same
            // source.
            if (music != null)
                AudioSourceControllerPool.PutInPool(music);
            music = PlayInPool(audioAsset);
            if (music == null)
                return null;
            // Taking it out of the pool keeps PlayInPool from handing the looping music out as a
            // sound effect.
            AudioSourceControllerPool.RemoveFromPool(music);
            music.Loop = true;
            return music;
        }

        public void StopAllSounds() {
            // Stops every controller parented under the pool folder, whether or not it is
            // currently in the pool.
            foreach (AudioSourceController controller in PoolFolder.GetComponentsInChildren<AudioSourceController>())
                controller.Stop();
        }

        #endregion

        #region On/Off

        /// <summary>The player's on/off switches, as saved (SetOnOff).</summary>
        public static bool MusicOn => AudioSettingDI.GetVolume(VolumeType.Music) > 0;
        /// <summary>
        /// These read the saved values, not the mixer, so a volume set without saving does not
        /// change them.
        /// </summary>
        public static bool SfxOn => AudioSettingDI.GetVolume(VolumeType.SFX) > 0;
        public static bool UIOn => AudioSettingDI.GetVolume(VolumeType.UI) > 0;

        public static float GetVol(VolumeType volumeType) => GetVolume(volumeType);

        /// <summary>Full volume when on, silent when off; saved.</summary>
        public static void SetOnOff(VolumeType volumeType, bool isOn) => SetVolumeAndSave(volumeType, isOn ? 1 : 0);

        #endregion
    }

    public static class AudioSettingDI {
        /// <summary>
        /// Volumes live under the audioSetting node, keyed per type; a missing key reads as 1.
        /// </summary>
        private static SGNode AudioSettingNode => DB.Audio.GetNode("audioSetting");
        
        public static void SetVolume(VolumeType volumeType, float volume) =>
            AudioSettingNode.SetNodeValue(VolumeTypeUtility.ToKeyInSaveGame(volumeType), volume);
        
        public static float GetVolume(VolumeType volumeType) =>
            AudioSettingNode.GetNodeValue_float(VolumeTypeUtility.ToKeyInSaveGame(volumeType), 1);
    }
}
