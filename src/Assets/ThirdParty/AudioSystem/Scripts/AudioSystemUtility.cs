using UnityEngine;
using UnityEngine.Audio;

namespace VelvaLin.AudioSystem
{
    public static class AudioSystemUtility
    {
        /// <summary>
        /// Đưa về trạng thái mới. Trước khi trả về pool, nên gọi hàm này
        /// Tham khảo trực tiếp code của code mặc định UnityEngine.AudioSource
        /// </summary>
        public static void ResetAudioSource(AudioSource audioSource)
        {
            audioSource.clip = null;
            audioSource.outputAudioMixerGroup = null;
            audioSource.volume = 1;
            audioSource.pitch = 1;
            audioSource.loop = false;
            audioSource.mute = false;
        }
    }
}
