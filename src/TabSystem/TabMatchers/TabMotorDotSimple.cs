/*
 * Shows a page indicator with one normal dot per tab, each placed at its tab button's position. A
 * selected dot is moved onto the current tab's button every frame. Setup runs once, from Start or
 * the first Update, and later add and remove notifications keep the dot list index-aligned with
 * the tabs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.TabSystem
{
    public class TabMotorDotSimple : TabMotor
    {
        [SerializeField] private RectTransform selectedDot;
        [SerializeField] private RectTransform normalDotContainer;
        [SerializeField] private GameObject normalDotPrefab;
        private List<RectTransform> listNormalDot;
        private bool initialized;

        private void Start()
        {
            InitIfNot();
        }

        /// <summary>
        /// The initialized flag ensures the dot list is built only once, whichever of Start or
        /// Update runs first.
        /// </summary>
        private void InitIfNot()
        {
            if (!initialized)
            {
                selectedDot.position = tabView.GetTabCurrent().TabButton.transform.position;
                InitListNormalDot();
                initialized = true;
            }
        }
        private void InitListNormalDot()
        {
            listNormalDot = new List<RectTransform>();
            for (int index = 0; index < tabView.ContainerTabs.transform.childCount; index++)
            {
                GameObject goNormalDot = Instantiate(normalDotPrefab, normalDotContainer.transform);
                RectTransform rectTransformNormalDot = goNormalDot.GetComponent<RectTransform>();
                listNormalDot.Add(rectTransformNormalDot);
                // Each dot is positioned only at creation and does not follow its tab button
                // afterwards.
                rectTransformNormalDot.position = tabView.GetTab(index).TabButton.transform.position;
            }
        }

        private void Update()
        {
            UpdateSelectedDot();
        }

        private void UpdateSelectedDot()
        {
            // With no selected dot assigned, Update neither initializes nor repositions anything.
            if (selectedDot)
            {
                InitIfNot();
                
                selectedDot.position = tabView.GetTabCurrent().TabButton.transform.position;
            }
        }

        /// <summary>
        /// Left empty because the selected dot tracks the current tab by polling in Update.
        /// </summary>
        public override void OnTabViewTransition()
        {
        }
        
        public override void OnTabViewAddTab(TabData tabData, int index)
        {
            // Before initialization, the first build already includes any tab added by then, so
            // creating a dot here would duplicate it.
            if (!Application.isPlaying || !initialized) return;
            
            GameObject goNormalDot = Instantiate(normalDotPrefab, normalDotContainer.transform);
            RectTransform rectTransformNormalDot = goNormalDot.GetComponent<RectTransform>();
            listNormalDot.Insert(index, rectTransformNormalDot);
            rectTransformNormalDot.position = tabData.TabButton.transform.position;
        }
        
        public override void OnTabViewRemoveTab(TabData tabData, int index)
        {
            if (!Application.isPlaying || !initialized) return;
            
            RectTransform rectTransformNormalDot = listNormalDot[index];
            Destroy(rectTransformNormalDot.gameObject);
            listNormalDot.RemoveAt(index);
        }
    }
}
