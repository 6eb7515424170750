/*
 * On start, a coroutine reads each VolumeType's level from AudioSettingDI and passes it to
 * AudioManager.SetVolume.
 */
using System.Collections;

using UnityEngine;

namespace VelvaLin.AudioSystem
{
    public class AutoLoadVolumeSaved : MonoBehaviour
    {
        void Start() =>
            StartCoroutine(nameof(Timeline));

        IEnumerator Timeline() {
            foreach (VolumeType volType in System.Enum.GetValues(typeof(VolumeType)))
                AudioManager.SetVolume(volType, AudioSettingDI.GetVolume(volType));

            // Every volume is already applied before this yield, so the coroutine only lingers one
            // frame.
            yield return null;
        }
    }
}
