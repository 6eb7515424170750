/*
 * Shows one of two GameObjects for each tab state; in any state besides Normal and Selected, both
 * are hidden.
 */
using UnityEngine;

namespace VelvaLin.TabSystem
{
    public class TabButtonChangeUI : TabButton
    {
        [SerializeField] private GameObject normalUI;
        [SerializeField] private GameObject selectedUI;
        
        public override void OnTabViewTransition()
        {
            normalUI.SetActive(tabState == ETabState.Normal);
            selectedUI.SetActive(tabState == ETabState.Selected);
        }
    }
}
