using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using VelvaLin.AudioSystem;
using VelvaLin.AudioSystem.UI;

namespace Host
{
    /// <summary>The audio every scene shares: the AudioManager with its database (Resources "Audio/AudioDatabase") and mixer, kept across scenes; the pooled source prefab; the saved volumes applied as each scene starts; the settings popup's controls.</summary>
    public static class AudioSetup
    {
        static AudioMixer mixer;

        public static AudioMixer Mixer => mixer;

        public static void Build()
        {
            if (mixer == null)
                Assets();
            if (Object.FindObjectOfType<AudioManager>() == null)
            {
                var manager = Host.Build.Add<AudioManager>("AudioManager");
                Host.Build.Set(manager, "audioDatabase", Resources.Load<AudioDatabase>("Audio/AudioDatabase"));
                Host.Build.Set(manager, "audioMixer", mixer);
            }
            Host.Build.Add<AutoLoadVolumeSaved>("AutoLoadVolumeSaved");
        }

        /// <summary>The mixer with one group per database group (found by name), and the prefab Resources "AudioSourceController".</summary>
        static void Assets()
        {
            mixer = new AudioMixer { name = "AudioMixer" };
            foreach (AudioGroup group in Resources.Load<AudioDatabase>("Audio/AudioDatabase").GetIEnumerableAudioGroup())
                Host.Build.Set(group, "audioMixerGroup", new AudioMixerGroup(mixer, group.Name));

            Engine.BuildingAsset = true;
            var prefab = new GameObject("AudioSourceController");
            Host.Build.Set(prefab.AddComponent<AudioSourceController>(), "audioSource", prefab.AddComponent<AudioSource>());
            Engine.BuildingAsset = false;
            Resources.Register("AudioSourceController", prefab);
        }

        /// <summary>A sound of the game: an AudioAsset of the database group with that name, its clip a blank of the given length.</summary>
        public static AudioAsset Asset(string name, string groupName, float length = 1f)
        {
            var database = Resources.Load<AudioDatabase>("Audio/AudioDatabase");
            var asset = ScriptableObject.CreateInstance<AudioAsset>();
            asset.name = name;
            Host.Build.Set(asset, "audioGroupId", database.GetIEnumerableAudioGroup().First(g => g.Name == groupName).Id);
            asset.SetAudioClip(AudioClip.Blank(name, length));
            return asset;
        }

        /// <summary>The settings popup's controls: MusicToggle, SoundToggle (sound effects and UI), VolumeSlider (master) and HapticToggle.</summary>
        public static void SettingControls(Transform settingsContent)
        {
            VolumeToggle("MusicToggle", settingsContent, 400, VolumeType.Music);
            VolumeToggle("SoundToggle", settingsContent, 280, VolumeType.SFX, VolumeType.UI);

            var volume = Host.Build.Rect("VolumeSlider", settingsContent, 600, 80, 0, -280);
            volume.gameObject.AddComponent<TextMeshProUGUI>();
            var slider = Host.Build.Rect("Slider", volume, 400, 40, 100).gameObject.AddComponent<Slider>();
            slider.value = 1;
            var volumeSlider = volume.gameObject.AddComponent<VolumeSlider>();
            Host.Build.Set(volumeSlider, "slider", slider);
            Host.Build.Set(volumeSlider, "listVolumeType", new List<VolumeType> { VolumeType.Master });

            var haptic = Host.Build.Rect("HapticToggle", settingsContent, 200, 80, 0, -400);
            var toggle = haptic.gameObject.AddComponent<UI.ToggleBeautiful>();
            Host.Build.Set(toggle, "onUI", Host.Build.Rect("On", haptic, 200, 80).gameObject.AddComponent<Image>().gameObject);
            Host.Build.Set(toggle, "offUI", Host.Build.Rect("Off", haptic, 200, 80).gameObject.AddComponent<Image>().gameObject);
            Host.Build.Set(haptic.gameObject.AddComponent<UI.HapticSettingToggle>(), "toggle", toggle);
        }

        static void VolumeToggle(string name, Transform parent, float y, params VolumeType[] types)
        {
            var go = Host.Build.Rect(name, parent, 200, 80, 0, y).gameObject;
            var volumeToggle = go.AddComponent<VolumeToggle>();
            Host.Build.Set(volumeToggle, "toggle", go.AddComponent<Toggle>());
            Host.Build.Set(volumeToggle, "listVolumeType", new List<VolumeType>(types));
        }
    }
}
