using UnityEngine;

namespace UI
{
    public static class RectTransformExtensions
    {
        /// <summary>Sets the distance of the bottom edge from its anchor (offsetMin.y), keeping the top edge.</summary>
        public static void SetBottom(this RectTransform rectTransform, float bottom)
        {
            rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x, bottom);
        }

        public static float GetHeight(this RectTransform rectTransform)
        {
            return rectTransform.rect.height;
        }

        public static float GetWidth(this RectTransform rectTransform)
        {
            return rectTransform.rect.width;
        }
    }
}
