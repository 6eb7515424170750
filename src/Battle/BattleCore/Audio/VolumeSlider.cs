/*
 * Ties a UI slider to one or more volume types, so that every change of the slider's value sets
 * each listed type to that 0-1 value in the mixer without saving it.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using TMPro;

namespace VelvaLin.AudioSystem
{
    public class VolumeSlider : MonoBehaviour
    {
        [SerializeField] private Slider slider;
        [SerializeField] private List<VolumeType> listVolumeType;

        #region MonoBehaviour Callbacks

        private void Awake() {
            // The label is set once per listed type, so with several types the last one's
            // translated name is the text left showing; unmatched types fall back to the master
            // label.
            foreach (VolumeType volType in listVolumeType)
                GetComponent<TMP_Text>().SetText(VelvaLin.TranslateSystem.TranDB.Settings.GetValue(volType == VolumeType.Music ? "musicVolume" : volType == VolumeType.BackgroundSFX ? "backgroundSFXVolume" : volType == VolumeType.CharacterSFX ? "characterSFXVolume" : volType == VolumeType.NPCSFX ? "npcSFXVolume" : volType == VolumeType.UISFX ? "uiSFXVolume" : "masterVolume"));
        }

        /// <summary>
        /// Subscribing only while enabled means a disabled slider changes no volume.
        /// </summary>
        private void OnEnable() => slider.onValueChanged.AddListener(OnValueChanged);

        private void OnDisable() => slider.onValueChanged.RemoveListener(OnValueChanged);

        #endregion

        #region OnValueChanged

        /// <summary>
        /// Uses AudioManager.SetVolume, so changes reach the mixer but are not written to the save
        /// game.
        /// </summary>
        private void OnValueChanged(float value) {
            foreach(VolumeType volType in listVolumeType)
                AudioManager.SetVolume(volType, value);
        }

        #endregion
    }
}
