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

        private static AudioManager Instance;

        static float minDb;
        static float maxDb;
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
            if (Instance == null) {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                return;
            }
            else if (Instance != this) {
                Destroy(gameObject);
                return;
            }

            #region  ToolBox.AddSceneLoadedAction
            
            ToolBox.AddSceneLoadedAction(gameObject, (scene) => {});

            #endregion

            #region Load Audio Setting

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
            if (Instance == this) {
                Instance = null;
                if (audioMixer)
                    audioMixer.ClearFloat(VolumeTypeUtility.ToFloatFieldInAudioMixer(VolumeType.Master));
            }
        }

        #endregion

        #region Update

        private void Update() {

        }

        #endregion

        #region SetVolume & GetVolume

        /// <param name="volumeValue">0.0 -> 1.0</param>
        private static void SetAudioMixerVolume(string volumeName, float volumeValue) {
            if (Instance == null)
                return;

            Instance.audioMixer.SetFloat(volumeName, Mathf.Lerp(minDb, maxDb, Mathf.InverseLerp(0, 1, volumeValue)));
        }

        private static float GetAudioMixerVolume(string volumeName) {
            if (Instance == null)
                return 0;

            Instance.audioMixer.GetFloat(volumeName, out float valueToDB);
            return Mathf.Clamp01(Mathf.InverseLerp(minDb, maxDb, valueToDB));
        }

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

        private static bool ValidateAudioAsset(AudioAsset audioAsset)
            => Instance.audioDatabase.GetAudioMixerGroup(audioAsset.AudioGroupId) != null;

        #endregion

        #region Play & PlayOnAudioSource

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
    }

    public static class AudioSettingDI {
        private static SGNode AudioSettingNode => DB.Audio.GetNode("audioSetting");
        
        public static void SetVolume(VolumeType volumeType, float volume) =>
            AudioSettingNode.SetNodeValue(VolumeTypeUtility.ToKeyInSaveGame(volumeType), volume);
        
        public static float GetVolume(VolumeType volumeType) =>
            AudioSettingNode.GetNodeValue_float(VolumeTypeUtility.ToKeyInSaveGame(volumeType), -1);
    }
}
