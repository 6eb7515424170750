/*
 * Demo driver: a left click plays a looping sound, a right click starts music, and each frame the
 * inspector volume values are pushed to AudioManager.
 */
using UnityEngine;

namespace VelvaLin.AudioSystem.Demo
{
    public class TestAudioSystem : MonoBehaviour
    {
        [SerializeField] private AudioAsset importantClick;
        [SerializeField] private AudioAsset normalClick;
        [SerializeField] private float musicVolume, sfxVolume, uiVolume;

        private void Update()
        {
            if(Input.GetMouseButtonDown(0))
            {
                importantClick.Play().Loop = true;
            }
            if(Input.GetMouseButtonDown(1))
            {
                AudioManager.PlayMusic(normalClick);
            }

            // A channel's volume is pushed every frame only while that channel is on, so inspector
            // edits take effect live.
            if(AudioManager.MusicOn)
            {
                AudioManager.SetVolume(VolumeType.Music, musicVolume);
            }

            if(AudioManager.SfxOn)
            {
                AudioManager.SetVolume(VolumeType.SFX, sfxVolume);
            }

            if(AudioManager.UIOn)
            {
                AudioManager.SetVolume(VolumeType.UI, uiVolume);
            }
        }
    }
}
