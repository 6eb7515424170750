/*
 * Defines the volume kinds and maps each to two strings: a float field name in the audio mixer and
 * a key used in saved games. Both mappings are static dictionaries filled once, and the public
 * methods are plain lookups into them.
 */
using System.Collections.Generic;

namespace VelvaLin.AudioSystem
{
    public enum VolumeType
    {
        Master,
        Music,
        BackgroundSFX,
        CharacterSFX,
        NPCSFX,
        UISFX,
        SFX,
        UI
    }

    public static class VolumeTypeUtility
    {
        /// <summary>
        /// Every enum member needs an entry here, or ToFloatFieldInAudioMixer throws for that
        /// member.
        /// </summary>
        private static Dictionary<VolumeType, string> dictFloatFieldInAudioMixerGroup = new Dictionary<VolumeType, string>()
        {
            { VolumeType.Master, "MasterVolume" },
            { VolumeType.Music, "MusicVolume" },
            { VolumeType.BackgroundSFX, "BackgroundSFXVolume" },
            { VolumeType.CharacterSFX, "CharacterSFXVolume" },
            { VolumeType.NPCSFX, "NPCSFXVolume" },
            { VolumeType.UISFX, "UISFXVolume" },
            { VolumeType.SFX, "SFXVolume" },
            { VolumeType.UI, "UIVolume" }
        };

        /// <summary>
        /// Keys must stay distinct across members, or two volume kinds would share one saved value.
        /// </summary>
        private static Dictionary<VolumeType, string> dictKeyInSaveGame = new Dictionary<VolumeType, string>()
        {
            { VolumeType.Master, "master" },
            { VolumeType.Music, "music" },
            { VolumeType.BackgroundSFX, "backgroundSFX" },
            { VolumeType.CharacterSFX, "characterSFX" },
            { VolumeType.NPCSFX, "npcSFX" },
            { VolumeType.UISFX, "uiSFX" },
            { VolumeType.SFX, "sfx" },
            { VolumeType.UI, "ui" }
        };

        /// <summary>
        /// The indexer throws KeyNotFoundException for a value with no entry, such as an integer
        /// cast to VolumeType.
        /// </summary>
        public static string ToFloatFieldInAudioMixer(VolumeType volumeType) => dictFloatFieldInAudioMixerGroup[volumeType];

        public static string ToKeyInSaveGame(VolumeType volumeType) => dictKeyInSaveGame[volumeType];
    }
}
