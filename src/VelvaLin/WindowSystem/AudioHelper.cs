using VelvaLin.AudioSystem;

namespace VelvaLin.WindowSystem
{
    /// <summary>The game's sound level under an open window: the player's master volume scaled by the level (1 = as the player set it).</summary>
    public static class AudioHelper
    {
        public static void SetLevelAudio(float level)
        {
            AudioManager.SetVolume(VolumeType.Master, AudioSettingDI.GetVolume(VolumeType.Master) * level);
        }
    }
}
