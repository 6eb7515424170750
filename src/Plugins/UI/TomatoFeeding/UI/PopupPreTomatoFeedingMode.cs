/*
 * Level-select popup for the tomato feeding mode. On Awake it wires one button per configured
 * level, locks buttons past the unlocked index and gives each a one-based label. Choosing a level
 * shows a loading window, stores the zero-based choice, closes this popup and opens the mode's
 * screen for that level.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace TomatoFeeding.UI
{
    public class PopupPreTomatoFeedingMode : PopupBase
    {
        [SerializeField]
        private List<ButtonMiniGameLevel> listButtonLevel;
        
        protected override void Awake()
        {
            base.Awake();

            // The loop bound comes from the level list, so listButtonLevel needs at least that
            // many entries or the indexer throws.
            for (int i = 0; i < TomatoFeedingModeDI.LIST_LEVELS.Count; i++)
            {
                ButtonMiniGameLevel buttonMiniGameLevel = listButtonLevel[i];
                int levelIndex = i;
                
                buttonMiniGameLevel.OnClick += () => ButtonLevel_OnClick(buttonMiniGameLevel);

                bool canPlay = IsCanPlayLevel(levelIndex);
                buttonMiniGameLevel.IsLocked = !canPlay;

                buttonMiniGameLevel.level = levelIndex + 1;
            }
        }
        
        //-----------------------

        public static PopupPreTomatoFeedingMode Get()
        {
            return VelvaLin.WindowSystem.WindowManager.Get(nameof(PopupPreTomatoFeedingMode)) as PopupPreTomatoFeedingMode;
        }
        
        //--------------------Function-----------------------

        private bool IsCanPlayLevel(int levelIndex)
        {
            // For example, with LEVEL_UNLOCKED at 2, indices 0 to 2 (levels 1 to 3) are playable
            // and index 3 is locked.
            return levelIndex <= TomatoFeedingModeDI.LEVEL_UNLOCKED;
        }

        private void ButtonLevel_OnClick(ButtonMiniGameLevel button)
        {
            VelvaLin.WindowSystem.WindowManager.OpenWindow("LoadingAnim");
            
            // The choice is the button's list position, not its one-based label.
            int levelSelected = listButtonLevel.IndexOf(button);

            TomatoFeedingModeInfo info = TomatoFeedingModeInfo.Create(levelSelected);
            TomatoFeedingModeDI.LEVEL_SELECTED = levelSelected;
            
            window.CloseWindow();
            FindObjectOfType<TomatoFeedingMode>().OpenScreen(info);
        }
    }
}
