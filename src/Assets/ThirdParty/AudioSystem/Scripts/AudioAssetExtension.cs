namespace VelvaLin.AudioSystem
{
    public static class AudioAssetExtension
    {
        public static AudioSourceController Play(this AudioAsset audioAsset)
        {
            AudioSourceController audioSourceController = AudioManager.PlayInPool(audioAsset);
            return audioSourceController;
        }

        public static void PlayOnAudioSource(this AudioAsset audioAsset, UnityEngine.AudioSource audioSource)
        {
            AudioManager.PlayOnAudioSource(audioSource, audioAsset);
        }
    }
}
