/*
 * Layout self-controller that caps its RectTransform's width and height at set maxima during a UI
 * layout rebuild. Enabling or a size change marks the layout for rebuild; the layout system then
 * calls SetLayoutHorizontal and SetLayoutVertical, which shrink sizeDelta to the cap and register
 * that axis with a DrivenRectTransformTracker so it shows as driven. Disabling clears the tracker
 * and requests one more rebuild so the rect can be laid out without the cap.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VelvaLin.UI
{
    [ExecuteAlways]
    [RequireComponent(typeof(RectTransform))]
    [AddComponentMenu("Layout/Layout Element Max Size", 140)]
    public class LayoutElementMaxSize : UIBehaviour, ILayoutSelfController
    {
        public bool useMaxWidth = false;

        public float maxWidth = -1;

        public bool useMaxHeight = false;

        public float maxHeight = -1;

        [NonSerialized] private RectTransform m_Rect;

        private RectTransform rectTransform
        {
            get
            {
                if (m_Rect == null)
                    m_Rect = GetComponent<RectTransform>();
                return m_Rect;
            }
        }

        #region Unity Lifetime calls

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnDisable()
        {
            m_Tracker.Clear();
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            SetDirty();
        }

        #endregion

        private DrivenRectTransformTracker m_Tracker;

        public virtual void SetLayoutHorizontal()
        {
            // The tracker is cleared only here, relying on the horizontal pass running before the
            // vertical one so the vertical pass adds to a fresh tracker.
            m_Tracker.Clear();

            if (useMaxWidth)
            {
                float lastWidth = rectTransform.sizeDelta.x, currentWidth = lastWidth;
                // For example, maxWidth 200 with a sizeDelta.x of 250 gives 200 and drives the
                // axis; at 150 the width stays as is.
                if (currentWidth > maxWidth)
                    currentWidth = maxWidth;

                // Only a real shrink drives and resizes the axis, so a size already within the cap
                // stays editable.
                if (lastWidth != currentWidth)
                {
                    m_Tracker.Add(this, rectTransform, DrivenTransformProperties.SizeDeltaX);
                    rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, currentWidth);
                }
            }
        }

        public virtual void SetLayoutVertical()
        {
            if (useMaxHeight)
            {
                float lastHeight = rectTransform.sizeDelta.y, currentHeight = lastHeight;
                if (currentHeight > maxHeight)
                    currentHeight = maxHeight;

                if (lastHeight != currentHeight)
                {
                    m_Tracker.Add(this, rectTransform, DrivenTransformProperties.SizeDeltaY);
                    rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, currentHeight);
                }
            }
        }

        protected void SetDirty()
        {
            // While inactive no rebuild is requested; OnEnable marks it again later.
            if (!IsActive())
                return;

            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }
    }
}
