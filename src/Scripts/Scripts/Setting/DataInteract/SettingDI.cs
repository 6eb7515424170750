/*
 * Reads and writes the haptic and dark-mode flags in the save-game "setting" node. Haptic is read
 * from the node once and then served from a memory cache that its setter keeps in step. Dark mode
 * is read from the node on each access, and its setter sends onDarkModeChanged only when the
 * stored value actually changes.
 */
using VelvaLin.SaveGameSystem;
using UnityEngine;
using VelvaLin.RxSystem;

namespace DataSystem.Setting
{
    public static class SettingDI
    {
        #region Getter Save Data Node

        private const string setting_key = "setting";
        private static SGNode SettingNode => SG.root[setting_key];

        #endregion // Getter Save Data Node

        #region Haptic

        private const string haptic_key = "haptic";
        /// <summary>
        /// Null means the node has not been read yet; after the first read, changes made to the
        /// node outside this setter are not seen.
        /// </summary>
        private static bool? hapticCached = null; // Cache Haptic Setting

        public static bool Haptic
        {
            get
            {
                // Check cache
                if (hapticCached == null)
                    hapticCached = (bool)SettingNode[haptic_key];

                return hapticCached.Value;
            }
            set
            {
                SettingNode[haptic_key] = value;
                
                // Update Cache
                hapticCached = value;
            }
        }

        #endregion // Haptic

        #region Dark Mode

        private const string darkMode_key = "darkMode";

        public static readonly Subject<bool> onDarkModeChanged = new Subject<bool>();

        public static bool DarkMode
        {
            get { return (bool)SettingNode[darkMode_key]; }
            set
            {
                // The old value is read before the write so the two can be compared; setting the
                // same value still writes to the node but sends nothing.
                bool prevVal = (bool)SettingNode[darkMode_key];
                SettingNode[darkMode_key] = value;
                
                if (prevVal != value)
                    onDarkModeChanged.Send(value);
            }
        }

        #endregion // Dark Mode
    }
}
