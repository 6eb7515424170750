/*
 * Fake native ads. The service makes one FakeNativeAdsCell per placement. A cell marks its
 * placement loading, waits the provider's native delay, then marks it loaded. On show it fills
 * every layout slot with fixed texts, a rating and new textures at ad-like sizes.
 */
using System;
using UnityEngine;

namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    [Serializable]
    public class FakeNativeAdsService : NativeAdsServiceQuickStart
    {
        /// <summary>
        /// Each cell gets this service, for the loading flags, and its placement.
        /// </summary>
        protected override NativeAdsCell CreateAdsCell(AdsPlacement placement) => new FakeNativeAdsCell(this, placement);
    }

    /// <summary>A fake native ad: loads for the fake service's native delay, then fills the layout with its texts and images.</summary>
    public class FakeNativeAdsCell : NativeAdsCell
    {
        private readonly FakeNativeAdsService service;

        public FakeNativeAdsCell(FakeNativeAdsService service, AdsPlacement placement)
        {
            this.service = service;
            // ExecuteLoad casts this provider to FakeAdsService to read delayShowNative, so any
            // other provider type would throw InvalidCastException there.
            this.AdsService = service.AdsServiceProvider;
            this.AdsPlacement = placement;
        }

        protected override void ExecuteLoad()
        {
            // Copied to a local so the delayed callback clears the same name it set.
            string placementName = this.AdsPlacement.placementName;
            this.service.SetLoading(placementName, true);
            // The placement reports loading for the whole delay; the flag is cleared just before
            // SetAdsLoaded.
            HelperCoroutine.Wait(((FakeAdsService)this.AdsService).delayShowNative, () =>
            {
                this.service.SetLoading(placementName, false);
                this.SetAdsLoaded();
            });
        }

        protected override void ExecuteShow(NativeLayout layout)
        {
            // Each show makes new textures: a 128×128 icon, a 32×32 choices icon and 1200×628
            // images, each with its own name.
            layout.mainIcon.SetContent(new Texture2D(128, 128) { name = "fake_native_icon" });
            layout.choicesIcon.SetContent(new Texture2D(32, 32) { name = "fake_native_choices" });
            layout.textHeadline.SetContent("Lemon and Tomato");
            layout.textBody.SetContent("A fake native ad");
            layout.textCallToAction.SetContent("Install");
            layout.textAdvertiser.SetContent("VelvaLin");
            layout.textStore.SetContent("Google Play");
            layout.textPrice.SetContent("Free");
            layout.starRating.SetContent(4.5f);
            // Every image slot in the layout gets its own texture.
            layout.listImage.ForEach(image => image.SetContent(new Texture2D(1200, 628) { name = "fake_native_image" }));
        }

        /// <summary>
        /// The cell holds nothing to release, so destroying it does nothing.
        /// </summary>
        protected override void ExecuteDestroy()
        {
        }
    }
}
