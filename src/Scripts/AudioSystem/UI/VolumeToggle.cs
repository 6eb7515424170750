/*
 * Binds a Toggle to a group of volume channels. The toggle shows on only when all of them have a
 * volume above 0, and changing it switches them all on or off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.AudioSystem.UI
{
    public class VolumeToggle : MonoBehaviour
    {
        [SerializeField] private Toggle toggle;
        [SerializeField] private List<VolumeType> listVolumeType;

        private void Awake()
        {
            toggle.onValueChanged.AddListener(OnValueChanged);
        }

        private void OnEnable()
        {
            bool isOn = true;
            for(int i = 0; i < listVolumeType.Count; i++)
            {
                VolumeType type = listVolumeType[i];
                isOn &= AudioManager.GetVol(type) > 0;
            }
            // Sets the value without notifying, so syncing the display does not call SetOnOff on
            // the channels.
            toggle.SetIsOnWithoutNotify(isOn);
        }

        private void OnValueChanged(bool value)
        {
            for(int i = 0; i < listVolumeType.Count; i++)
            {
                VolumeType type = listVolumeType[i];
                AudioManager.SetOnOff(type, value);
            }
        }
    }
}
