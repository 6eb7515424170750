/*
 * Turns a released drag on a horizontal scroll view into a tab change while the game is in its
 * playing state. A press records whether a touch landed on the scroll rect itself. On release, the
 * scroll position is converted to the nearest tab index. If that index is still the current tab,
 * it moves one step in the fling's direction; otherwise it is cut short before any locked or
 * inactive tab. The chosen tab is opened through the tab view while the scroll rect's velocity is
 * carried across the call.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VelvaLin.TabSystem
{
    public class TabInteractiveScrollViewSimple : TabInteractive
    {
        [SerializeField] private ScrollRect scrollRect;
        /// <summary>
        /// Set on each handled press and read on the next release, so only a drag that began on the
        /// scroll rect can trigger a snap.
        /// </summary>
        private bool touchDownValid;
        
        private void Update()
        {
            // Presses and releases outside the playing state are ignored entirely.
            if (GameFSM.Ins.IsCurrentState<GameStatePlaying>())
            {
                if (Input.GetMouseButtonDown(0))
                {
                    touchDownValid = IsTouchOnSelfScrollRect();
                }

                if (Input.GetMouseButtonUp(0))
                {
                    if (touchDownValid)
                        CheckSnapOrMoveToNext();
                }
            }
        }
        
        /// <summary>
        /// A tab counts as blocked when its LockNavigation is set or its container is inactive in
        /// the hierarchy.
        /// </summary>
        private void CheckSnapOrMoveToNext()
        {
            int indexCurrentStandOn = tabView.CurrentTabIndex;
            int indexStandOnByScrollRectPos = GetTabIndex(scrollRect.normalizedPosition.x);
            // If the position still rounds to the current tab, a negative x velocity moves to the
            // next index and a positive one to the previous index. The move is skipped when that
            // neighbour is out of range or blocked, and zero velocity stays on the current tab.
            if (indexStandOnByScrollRectPos == indexCurrentStandOn)
            {
                // just snap to close nearest
                if (scrollRect.velocity.x < 0)
                {
                    if (indexStandOnByScrollRectPos + 1 < tabView.ContainerTabs.transform.childCount)
                    {
                        var tabAdjacent = tabView.GetTab(indexStandOnByScrollRectPos + 1);
                        if (tabAdjacent.LockNavigation || !tabAdjacent.Container.gameObject.activeInHierarchy)
                        {
                            OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos);
                        }
                        else
                        {
                            // just snap to the close nearest
                            OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos + 1);
                        }
                    }
                    else
                    {
                        // just snap to the close nearest
                        OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos);
                    }
                }
                else if (scrollRect.velocity.x > 0)
                {
                    if (indexStandOnByScrollRectPos - 1 >= 0)
                    {
                        var tabAdjacent = tabView.GetTab(indexStandOnByScrollRectPos - 1);
                        if (tabAdjacent.LockNavigation || !tabAdjacent.Container.gameObject.activeInHierarchy)
                        {
                            OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos);
                        }
                        else
                        {
                            // just snap to the close nearest
                            OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos - 1);
                        }
                    }
                    else
                    {
                        // just snap to the close nearest
                        OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos);
                    }
                } 
                else
                {
                    // just snap to the close nearest
                    OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos);
                }
            }
            else
            {
                // If the position rounds to a later tab, walk forward from the tab after the
                // current one and stop just before the first blocked tab. Example: current 0,
                // position index 3 and tab 2 locked opens tab 1.
                if (indexStandOnByScrollRectPos > indexCurrentStandOn)
                {
                    for (int index = indexCurrentStandOn + 1; index <= indexStandOnByScrollRectPos; index++)
                    {
                        var tabCheck = tabView.GetTab(index);
                        if (tabCheck.LockNavigation || !tabCheck.Container.gameObject.activeInHierarchy)
                        {
                            // just move one step and stop
                            OpenTabKeepCurrentVelocity(index - 1);
                            return;
                        }
                    }
                    
                    OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos);
                }
                else
                {
                    // This is the mirror case moving backward. The start is clamped at 0, and the
                    // first blocked tab met stops the move one index after it.
                    int startCheckIndex = indexCurrentStandOn - 1 >= 0 ? indexCurrentStandOn - 1 : 0; 
                    for (int index = startCheckIndex; index >= indexStandOnByScrollRectPos; index--)
                    {
                        var tabCheck = tabView.GetTab(index);
                        if (tabCheck.LockNavigation || !tabCheck.Container.gameObject.activeInHierarchy)
                        {
                            OpenTabKeepCurrentVelocity(index + 1);
                            return;
                        }
                    }

                    OpenTabKeepCurrentVelocity(indexStandOnByScrollRectPos);
                }
            }
        }
        
        /// <summary>
        /// Example with 5 tabs: position 0.625 gives a smooth index of 2.5, which rounds away from
        /// zero to 3. The result is then clamped to the range from 0 to the last tab index.
        /// </summary>
        private int GetTabIndex(float scrollRectNormalizedPos)
        {
            float smoothIndex = GetSmoothTabIndex(scrollRectNormalizedPos);
            int roundedIndex = (int) Math.Round(smoothIndex, MidpointRounding.AwayFromZero);
            return Math.Min(roundedIndex >= 0 ? roundedIndex : 0, tabView.ContainerTabs.transform.childCount - 1);
        }
        
        private float GetSmoothTabIndex(float scrollRectNormalizedPos)
        {
            // The scroll range spans child count minus one steps, so normalized 0 maps to the
            // first tab and 1 to the last.
            int withoutCrossTabs = tabView.ContainerTabs.transform.childCount - 1;
            return scrollRectNormalizedPos * withoutCrossTabs;
        }
        
        /// <summary>
        /// Only active touches are checked, so with no touches this returns false. For a touch over
        /// UI, it returns false if the tab view sits under any object in IgnoreToucherOnSnap.
        /// Otherwise it raycasts at that touch and returns true only when a hit is the scroll
        /// rect's own game object, not a child.
        /// </summary>
        private bool IsTouchOnSelfScrollRect()
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (EventSystem.current.IsPointerOverGameObject(i))
                {
                    GameObject[] allIgnoreToucher = tabView.IgnoreToucherOnSnap;
                    foreach (GameObject ignoreToucher in allIgnoreToucher)
                    {
                        if (IsInside(ignoreToucher.transform, tabView.transform))
                            return false;
                    }
                    
                    var pointer = new PointerEventData(EventSystem.current);
                    pointer.position = Input.GetTouch(i).position;
                    var raycastResults = ListPool<RaycastResult>.Get();
                    EventSystem.current.RaycastAll(pointer, raycastResults);
                    foreach (RaycastResult raycastResult in raycastResults)
                    {
                        if (raycastResult.gameObject == scrollRect.gameObject)
                        {
                            ListPool<RaycastResult>.Release(raycastResults);
                            return true;
                        }
                    }
                    ListPool<RaycastResult>.Release(raycastResults);
                }
            }
            return false;
        }
        
        private bool IsInside(Transform container, Transform childWantCheck)
        {
            // The walk starts at the parent, so a transform is never counted as inside itself; it
            // then climbs to the root.
            Transform childWantCheckParent = childWantCheck.parent;
            while( childWantCheckParent != null)
            {
                if (childWantCheckParent == container)
                {
                    return true;
                }
                childWantCheckParent = childWantCheckParent.parent;
            }
            return false;
        }

        /// <summary>
        /// The velocity is read before OpenTab and written back after it, so the fling's momentum
        /// is unchanged by the call.
        /// </summary>
        private void OpenTabKeepCurrentVelocity(int index)
        {
            Vector3 velocity = scrollRect.velocity;
            tabView.OpenTab(index);
            scrollRect.velocity = velocity;
        }
    }
}
