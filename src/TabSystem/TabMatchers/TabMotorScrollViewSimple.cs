/*
 * On each tab transition, tweens the scroll view's horizontal normalized position to the new tab's
 * index divided by the last index.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.TabSystem
{
    public class TabMotorScrollViewSimple : TabMotor
    {
        [SerializeField] private ScrollRect scrollRect;

        public override void OnTabViewTransition()
        {
            TabData tabCurrent = tabView.GetTabCurrent();
            int indexPrevious = tabView.GetIndexByTabData(tabPrevious);
            int indexCurrent = tabView.GetIndexByTabData(tabCurrent);

            int indexDiff = Mathf.Abs(indexPrevious - indexCurrent);
            // The duration grows with the index jump and caps at three tabs. A jump of 1 gives
            // about 0.267 s; a jump of 3 or more gives 0.4 s.
            float percentAnim = indexDiff / 3f;
            if (percentAnim > 1) percentAnim = 1;
            float duration = Mathf.Lerp(0.2f, 0.4f, percentAnim);
            int lastIndex = tabView.ContainerTabs.transform.childCount - 1;
            // With one tab or none, the target is 0 rather than a division by zero or a negative
            // count.
            float targetPos = lastIndex > 0 ? (float) indexCurrent / lastIndex : 0f;
            // StopMovement on completion clears any leftover velocity so inertia cannot drift the
            // view off the target.
            DOTween.To(() => scrollRect.horizontalNormalizedPosition, x => scrollRect.horizontalNormalizedPosition = x, targetPos, duration)
                .SetAutoKill().OnComplete(() => scrollRect.StopMovement());
        }
    }
}
