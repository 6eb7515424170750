/*
 * One button mutes or unmutes a group of volume channels together and swaps between on and off
 * visuals. OnEnable reads the current state from AudioManager. Each click flips that state and
 * writes it to every listed channel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AudioSystem;

namespace VelvaLin.AudioSystem.UI
{
    public class VolumeChangeUI : MonoBehaviour
    {
        [SerializeField] private List<VolumeType> listVolumeType;
        [SerializeField] private List<Button> listButtonChange;
        [SerializeField] private GameObject offUI;
        [SerializeField] private GameObject onUI;

        /// <summary>
        /// True only when every listed channel has a volume above 0; an empty list leaves it true.
        /// </summary>
        private bool isOn;

        private void Awake()
        {
            for(int i = 0; i < listButtonChange.Count; i++)
            {
                Button button = listButtonChange[i];
                button.onClick.AddListener(ButtonChange_OnClick);
            }
        }

        private void OnEnable()
        {
            isOn = true;
            for(int i = 0; i < listVolumeType.Count; i++)
            {
                VolumeType type = listVolumeType[i];
                isOn &= AudioManager.GetVol(type) > 0;
            }

            // Both visuals are optional; a null reference is skipped.
            if(offUI != null)
                offUI.SetActive(!isOn);
            if(onUI != null)
                onUI.SetActive(isOn);
        }

        private void ButtonChange_OnClick()
        {
            // Flips the cached value rather than reading AudioManager again, so it relies on
            // OnEnable having synced it.
            isOn = !isOn;
            for(int i = 0; i < listVolumeType.Count; i++)
            {
                VolumeType type = listVolumeType[i];
                AudioManager.SetOnOff(type, isOn);
            }
            if(offUI != null)
                offUI.SetActive(!isOn);
            if(onUI != null)
                onUI.SetActive(isOn);
        }
    }
}
