/*
 * Positions and shows a fake banner or MRec. Each ShowUI turns a position enum into a normalized
 * anchor and chooses a size, falling back to a default when none is given. Place then snaps the
 * RectTransform's anchors and pivot to that anchor with zero offset, applies the size and
 * activates the object.
 */
namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    using UnityEngine;

    /// <summary>
    /// The component about <see cref="FakeAdsBannerUI"/>
    /// </summary>
    public class FakeAdsBannerUI : MonoBehaviour
    {
        public void Open()
        {
            this.gameObject.SetActive(true);
        }

        public void Close()
        {
            this.gameObject.SetActive(false);
        }

        public bool IsOpening => this.gameObject.activeSelf;

        /// <summary>Opens the fake banner at the position, of the size (none: the screen's width, 150 px high).</summary>
        public void ShowUI(BannerPosition position, BannerSize size)
        {
            // The anchor is in normalized parent coordinates, and any position not listed falls
            // through to bottom centre (0.5, 0).
            Vector2 anchor = position switch
            {
                BannerPosition.Top => new Vector2(0.5f, 1f),
                BannerPosition.TopLeft => new Vector2(0f, 1f),
                BannerPosition.TopRight => new Vector2(1f, 1f),
                BannerPosition.BottomLeft => new Vector2(0f, 0f),
                BannerPosition.BottomRight => new Vector2(1f, 0f),
                _ => new Vector2(0.5f, 0f)
            };
            // A null or none size becomes the full screen width by 150 px; otherwise width and
            // height are copied.
            this.Place(anchor, size == null || size.IsNone() ? new Vector2(Screen.width, 150f) : new Vector2(size.width, size.height));
        }

        /// <summary>Opens the fake MRec at the position, of the size (none: 600 x 500 px).</summary>
        public void ShowUI(MRecPosition position, MRecSize size)
        {
            int index = (int)position;
            // Treats the enum value as an index into a 3x3 grid read row by row from the top, with
            // integer division before the multiply: index 5 gives column 5%3=2, so x=1.0, and row
            // 5/3=1, so y=1-0.5=0.5, the right middle.
            Vector2 anchor = new Vector2(index % 3 * 0.5f, 1f - index / 3 * 0.5f);
            // Only width is checked here, so a size with positive width and zero height is used as
            // is.
            this.Place(anchor, size == null || size.width <= 0 ? new Vector2(600f, 500f) : new Vector2(size.width, size.height));
        }

        private void Place(Vector2 anchor, Vector2 size)
        {
            RectTransform rectTransform = (RectTransform)this.transform;
            // Setting the pivot equal to the anchors with zero anchoredPosition puts the rect's
            // matching corner or edge exactly on that anchor, so it sits inside the parent.
            rectTransform.anchorMin = rectTransform.anchorMax = rectTransform.pivot = anchor;
            rectTransform.anchoredPosition = Vector2.zero;
            rectTransform.sizeDelta = size;
            this.Open();
        }
    }
}
