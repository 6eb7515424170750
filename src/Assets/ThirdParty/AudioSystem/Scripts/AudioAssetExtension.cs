/*
 * Extension methods let an AudioAsset play either through AudioManager's pool, returning the
 * controller, or on a caller-supplied AudioSource.
 */
namespace VelvaLin.AudioSystem
{
    public static class AudioAssetExtension
    {
        public static AudioSourceController Play(this AudioAsset audioAsset)
        {
            return AudioManager.PlayInPool(audioAsset);
        }

        public static void PlayOnAudioSource(this AudioAsset audioAsset, UnityEngine.AudioSource audioSource)
        {
            AudioManager.PlayOnAudioSource(audioSource, audioAsset);
        }
    }
}
