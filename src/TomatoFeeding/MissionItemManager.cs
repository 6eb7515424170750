/*
 * Wires drag feedback for a fixed list of mission items. In Awake, each item's drag start and end
 * events are hooked to shared handlers. Starting a drag turns on the dish selection effect and the
 * item's scale animation. Ending a drag turns both off and sends the item back to its position
 * unless the pointer was released over this manager's object or one of its children.
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using UI;
using UnityEngine;
using TomatoFeeding;
using UnityEngine.EventSystems;

namespace TomatoFeeding
{
    public partial class MissionItemManager : MonoBehaviour
    {
        [SerializeField] private List<MissionItem> listMissionItem;

        public Action<string> onUseItem;

        private DishManager dishManager;
        
        private void Awake()
        {
            for (int i = 0; i < listMissionItem.Count; i++)
            {
                // Copied into a local on each pass so each lambda captures its own item rather
                // than the shared loop index.
                var missionItem = listMissionItem[i];

                missionItem.DraggableUI.OnStartDrag += () =>
                {
                    OnStartDrag(missionItem);
                };
                
                missionItem.DraggableUI.OnEndDrag += () =>
                {
                    OnEndDrag(missionItem);
                };
            }
        }
        
        private void OnStartDrag(MissionItem item)
        {
            DishSelectionManager.Ins.ActiveShowSFXChiOp(true);
            
            item.ActiveAnimScale(true);
        }
        
        private void OnEndDrag(MissionItem item)
        {
            DishSelectionManager.Ins.ActiveShowSFXChiOp(false);

            item.ActiveAnimScale(false);
            
            if (!IsPointerOverThis())
            {
                item.DraggableUI.RestorePosition();
            }
        }

        private void CheckTutorial(MissionItem item)
        {
            // Plays the item's drag tutorial only when a current dish exists and its tutorial
            // index is above zero.
            dishManager = DishManager.Ins;
            
            if (dishManager.CurrentDish == null)
                return;
            
            Dish currentDishConfig = dishManager.CurrentDish;
            if (currentDishConfig == null)
                return;
            if (currentDishConfig.TutorialIndex > 0)
                item.DraggableUI.DragTutorialTemplate.Play();
        }

        private bool IsPointerOverThis()
        {
            // Raycasts every UI element under the mouse through the current EventSystem and
            // returns true on the first hit that is this object or one of its descendants; with no
            // such hit it returns false.
            PointerEventData pointerEventData = new PointerEventData(EventSystem.current)
            {
                position = Input.mousePosition
            };

            List<RaycastResult> raycastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerEventData, raycastResults);

            foreach (RaycastResult result in raycastResults)
            {
                if (result.gameObject == this.gameObject || result.gameObject.transform.IsChildOf(this.transform))
                    return true;
            }

            return false;
        }
    }
}
