/*
 * Fills a native ad's content into this panel's UI elements and fades the panel by the outcome.
 * Show builds a NativeLayout in which each element carries a callback that writes into one
 * serialized image or text field, then hands it to AdsManager.Native.Show. The returned token
 * calls hideCallback when the work finishes. The isShowing flag blocks a second request until that
 * callback clears it. With autoShowOnEnable, enabling the panel starts a single coroutine that
 * waits for a ready native ad and then calls Show.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.AdsSystem
{
    public class NativePanel : MonoBehaviour
    {
        [SerializeField] private   bool           autoShowOnEnable;
        [SerializeField, Tooltip("Can do fade in/out animation if canvas group has been assigned")] 
        private CanvasGroup canvasGroup;
        [SerializeField, Header("Main Elements")] private RawImage         imageMainIcon;
        [SerializeField]                          private TextMeshProUGUI  textHeadline;
        [SerializeField]                          private TextMeshProUGUI  textBody;
        [SerializeField]                          private TextMeshProUGUI  textCallToAction;
        [SerializeField]                          private TextMeshProUGUI  textStarRating;
        [SerializeField]                          private RawImage         imageMainBg;
        [SerializeField, Header("Optional Element")] private RawImage         imageChoicesIcon; 
        [SerializeField]                             private TextMeshProUGUI textAdvertiser;
        [SerializeField]                             private TextMeshProUGUI textStore;
        [SerializeField]                             private TextMeshProUGUI textPrice;
        [SerializeField]                             private List<RawImage>  listImageOptional;

        /// <summary>
        /// True from a Show call until hideCallback runs; while it is set, further Show calls
        /// return at once.
        /// </summary>
        private bool isShowing;
        private Coroutine crAutoShow;

        private void OnEnable()
        {
            if (autoShowOnEnable)
                AutoShow();
        }

        private void OnDisable()
        {
            // Unity stops a behaviour's coroutines when its GameObject is deactivated, so the
            // stale handle is dropped here; otherwise the null check in AutoShow would block every
            // later automatic show.
            crAutoShow = null;
        }

        /// <summary>Shows the panel once a native ad is ready.</summary>
        private void AutoShow()
        {
            IEnumerator WaitAdsReady()
            {
                // Checks the manager instance before asking about native readiness, and WaitUntil
                // re-evaluates this each frame until both hold.
                yield return new WaitUntil(() => AdsManager.Instance != null && AdsManager.Native.IsAnyReady());
                // Cleared before Show so that a later enable can start a new wait.
                crAutoShow = null;
                Show();
            }

            if (crAutoShow == null)
                crAutoShow = StartCoroutine(WaitAdsReady());
        }

        /// <summary>Asks for a native ad laid out on the panel's elements; the panel fades in if it shows, out if not.</summary>
        public void Show()
        {
            if (isShowing)
                return;
            isShowing = true;

            var layout = new NativeLayout();
            layout.mainIcon.RegisterSetContentAction(setMainIconContent);
            layout.choicesIcon.RegisterSetContentAction(setChoiceIconContent);
            layout.textHeadline.RegisterSetContentAction(setHeadlineContent);
            layout.textBody.RegisterSetContentAction(setBodyContent);
            layout.textCallToAction.RegisterSetContentAction(setCallToActionContent);
            layout.textAdvertiser.RegisterSetContentAction(setAdvertiserContent);
            layout.textStore.RegisterSetContentAction(setStoreContent);
            layout.textPrice.RegisterSetContentAction(setPriceContent);
            layout.starRating.RegisterSetContentAction(setStarRatingContent);
            // The main background is added first, so it sits at index 0 of listImage, ahead of the
            // optional images in their inspector order.
            var mainImage = new NativeElement<Texture>();
            mainImage.RegisterSetContentAction(setMainBgContent);
            layout.listImage.Add(mainImage);
            foreach (var image in listImageOptional)
            {
                var element = new NativeElement<Texture>();
                // Each loop iteration has its own image variable, so every callback writes to its
                // own RawImage; with three optional images, listImage ends with four elements.
                element.RegisterSetContentAction(texture => image.texture = texture);
                layout.listImage.Add(element);
            }

            AdsManager.Native.Show(layout).SetOnFinishWork(hideCallback);
        }
        
        private void setMainIconContent(Texture texture)
        {
            imageMainIcon.texture = texture;
        }

        private void setMainBgContent(Texture texture)
        {
            imageMainBg.texture = texture;
        }

        private void setHeadlineContent(string text)
        {
            textHeadline.text = text;
        }

        private void setBodyContent(string text)
        {
            textBody.text = text;
        }

        private void setCallToActionContent(string text)
        {
            textCallToAction.text = text;
        }

        private void setStarRatingContent(float value)
        {
            // Formats with one decimal place in the current culture, so 4f shows as 4.0 and 4.56f
            // as 4.6.
            textStarRating.text = value.ToString("0.0");
        }

        private void setChoiceIconContent(Texture texture)
        {
            imageChoicesIcon.texture = texture;
        }

        private void setAdvertiserContent(string text)
        {
            textAdvertiser.text = text;
        }

        private void setStoreContent(string text)
        {
            textStore.text = text;
        }

        private void setPriceContent(string text)
        {
            textPrice.text = text;
        }

        private void hideCallback(WaitToken<ShowNativeResult> wt)
        {
            // Clearing the flag lets Show run again; if a canvas group is assigned, it fades to
            // full opacity over 0.3 seconds on success and to transparent otherwise.
            isShowing = false;
            if (canvasGroup != null)
                canvasGroup.DOFade(wt.ResultData.isSuccess ? 1f : 0f, 0.3f);
        }
    }
}
