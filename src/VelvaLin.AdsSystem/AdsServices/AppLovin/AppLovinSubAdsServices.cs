/*
 * Adapts AppLovin MAX to the game's ad service base classes. Each placement maps a name to a MAX
 * ad unit key, and every service turns Load, IsReady, Show and Hide on a name into the matching
 * MaxSdk call on that key. Show passes a default result to the base class's WaitForPendingToken
 * rather than reading one from MAX. Banners and MRecs count as ready once MAX reports their unit
 * loaded, and the banner also remembers which placement it is showing.
 */
namespace VelvaLin.AdsSystem.AdsServices.AppLovin
{
    using System;
    using System.Collections.Generic;

    /// <summary>The interstitials of AppLovin MAX: each placement's key is its MAX ad unit.</summary>
    [Serializable]
    public class AppLovinInterstitialAdsService : InterstitialAdsService
    {
        /// <summary>
        /// Returns the inherited list itself, not a copy, so a caller that edits it changes this
        /// service's placements.
        /// </summary>
        public override List<AdsPlacement> GetListPlacement() => listPlacement;

        /// <summary>
        /// An unknown placement name gives a null key through ?., and that null is what reaches
        /// MaxSdk.
        /// </summary>
        public override bool IsReady(string placementName) => MaxSdk.IsInterstitialReady(GetPlacement(placementName)?.key);

        public override void Load(string placementName) => MaxSdk.LoadInterstitial(GetPlacement(placementName)?.key);

        public override WaitToken<ShowInterstitialResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            MaxSdk.ShowInterstitial(GetPlacement(placementName)?.key);
            // Failed is only the value handed to the base class's pending-token helper; the MaxSdk
            // call above does not set it.
            return WaitForPendingToken(ShowInterstitialResult.Failed);
        }
    }

    [Serializable]
    public class AppLovinRewardedAdsService : RewardedAdsService
    {
        public override List<AdsPlacement> GetListPlacement() => listPlacement;

        public override bool AddPlacement(string placementName, string placementKey)
        {
            // No check is made for an existing name, so adding the same name twice keeps both. The
            // new placement is tagged with this service as owner, and the method returns true in
            // every case.
            listPlacement.Add(new AdsPlacement(placementName, placementKey) { service = this });
            return true;
        }

        /// <summary>
        /// Removes every placement with that name, and returns true if at least one was removed.
        /// </summary>
        public override bool RemovePlacement(string placementName) => listPlacement.RemoveAll(p => p.placementName == placementName) > 0;

        public override void ClearListPlacement() => listPlacement.Clear();

        public override bool IsReady(string placementName) => MaxSdk.IsRewardedAdReady(GetPlacement(placementName)?.key);

        public override void Load(string placementName) => MaxSdk.LoadRewardedAd(GetPlacement(placementName)?.key);

        public override WaitToken<ShowRewardedResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            MaxSdk.ShowRewardedAd(GetPlacement(placementName)?.key);
            // The result passed in holds the placement name, a message and 0; whatever the token
            // finally carries is left to the base class.
            return WaitForPendingToken(new ShowRewardedResult(placementName, "MAX has no ad to show", 0));
        }
    }

    [Serializable]
    public class AppLovinAppOpenAdsService : AppOpenAdsService
    {
        public override List<AdsPlacement> GetListPlacement() => listPlacement;

        public override bool AddPlacement(string placementName, string placementKey)
        {
            listPlacement.Add(new AdsPlacement(placementName, placementKey) { service = this });
            return true;
        }

        public override bool RemovePlacement(string placementName) => listPlacement.RemoveAll(p => p.placementName == placementName) > 0;

        public override void ClearListPlacement() => listPlacement.Clear();

        public override bool IsReady(string placementName) => MaxSdk.IsAppOpenAdReady(GetPlacement(placementName)?.key);

        public override void Load(string placementName) => MaxSdk.LoadAppOpenAd(GetPlacement(placementName)?.key);

        public override WaitToken<ShowAppOpenResult> Show(string placementName, Dictionary<object, object> parameters)
        {
            MaxSdk.ShowAppOpenAd(GetPlacement(placementName)?.key);
            // NotReady is the default handed to the base class, not a state read from MAX.
            return WaitForPendingToken(ShowAppOpenResult.NotReady);
        }
    }

    /// <summary>The banners of AppLovin MAX: a banner is ready once MAX tells it loaded.</summary>
    [Serializable]
    public class AppLovinBannerAdsService : BannerAdsService
    {
        /// <summary>
        /// Ad unit keys that MAX reported loaded, added by OnAdLoaded. Nothing here removes them,
        /// so a unit stays ready after it is shown or hidden.
        /// </summary>
        private readonly HashSet<string> loadedAdUnits = new HashSet<string>();
        /// <summary>
        /// Name of the placement last shown. Hide of that same name sets it to null, and only one
        /// placement can count as showing at a time.
        /// </summary>
        private string showingPlacementName;

        public override List<AdsPlacement> GetListPlacement() => listPlacement;

        public override bool AddPlacement(string placementName, string placementKey)
        {
            listPlacement.Add(new AdsPlacement(placementName, placementKey) { service = this });
            return true;
        }

        public override bool RemovePlacement(string placementName) => listPlacement.RemoveAll(p => p.placementName == placementName) > 0;

        public override void ClearListPlacement() => listPlacement.Clear();

        /// <summary>
        /// Ready here means MAX has reported this placement's unit as loaded, not that the banner
        /// is on screen.
        /// </summary>
        public override bool IsReady(string placementName) => loadedAdUnits.Contains(GetPlacement(placementName)?.key ?? "");

        public override bool IsShowing(string placementName) => showingPlacementName == placementName;

        /// <summary>
        /// No pending state is tracked, so this gives the same answer as IsShowing.
        /// </summary>
        public override bool IsShowingOrWillShow(string placementName) => IsShowing(placementName);

        public override void Load(string placementName)
        {
            // Removing before adding keeps one OnAdLoaded subscription however many times Load
            // runs. Without it, each Load would attach another handler.
            MaxSdkCallbacks.Banner.OnAdLoadedEvent -= OnAdLoaded;
            MaxSdkCallbacks.Banner.OnAdLoadedEvent += OnAdLoaded;
            // The banner is always created at BottomCenter; the position and size given to Show
            // are not passed to MAX.
            MaxSdk.CreateBanner(GetPlacement(placementName)?.key, MaxSdkBase.BannerPosition.BottomCenter);
        }

        private void OnAdLoaded(string adUnitId, MaxSdkBase.AdInfo adInfo) => loadedAdUnits.Add(adUnitId);

        public override WaitToken<ShowBannerResult> Show(string placementName, BannerPosition position, BannerSize size, Dictionary<object, object> parameters)
        {
            MaxSdk.ShowBanner(GetPlacement(placementName)?.key);
            // Set right after the call, without waiting for anything from MAX.
            showingPlacementName = placementName;
            return WaitForPendingToken(ShowBannerResult.Success);
        }

        public override void Hide(string placementName)
        {
            MaxSdk.HideBanner(GetPlacement(placementName)?.key);
            // Hiding a placement other than the showing one leaves showingPlacementName unchanged.
            if (showingPlacementName == placementName)
                showingPlacementName = null;
        }
    }

    /// <summary>The MRecs of AppLovin MAX: an MRec is ready once MAX tells it loaded.</summary>
    [Serializable]
    public class AppLovinMRecAdsService : MRecAdsService
    {
        /// <summary>
        /// Loaded MRec ad unit keys, filled by OnAdLoaded and never cleared here.
        /// </summary>
        private readonly HashSet<string> loadedAdUnits = new HashSet<string>();

        public override List<AdsPlacement> GetListPlacement() => listPlacement;

        public override bool AddPlacement(string placementName, string placementKey)
        {
            listPlacement.Add(new AdsPlacement(placementName, placementKey) { service = this });
            return true;
        }

        public override bool RemovePlacement(string placementName) => listPlacement.RemoveAll(p => p.PlacementName == placementName) > 0;

        public override void ClearListPlacement() => listPlacement.Clear();

        public override bool IsReady(string placementName) => loadedAdUnits.Contains(GetPlacement(placementName)?.key ?? "");

        public override void Load(string placementName)
        {
            MaxSdkCallbacks.MRec.OnAdLoadedEvent -= OnAdLoaded;
            MaxSdkCallbacks.MRec.OnAdLoadedEvent += OnAdLoaded;
            // Created at BottomCenter; Show's position and size are not passed to MAX.
            MaxSdk.CreateMRec(GetPlacement(placementName)?.key, MaxSdkBase.AdViewPosition.BottomCenter);
        }

        private void OnAdLoaded(string adUnitId, MaxSdkBase.AdInfo adInfo) => loadedAdUnits.Add(adUnitId);

        public override WaitToken<ShowMRecResult> Show(string placementName, MRecPosition position, MRecSize size, Dictionary<object, object> parameters)
        {
            MaxSdk.ShowMRec(GetPlacement(placementName)?.key);
            // The result carries Success, no failure cause, and the placement looked up again,
            // which is null for an unknown name.
            return WaitForPendingToken(new ShowMRecResult(ShowAdsResult.Success, ShowAdsFailedCause.None, GetPlacement(placementName)));
        }

        /// <summary>
        /// Unlike the banner, no showing state is kept, so this only calls MAX.
        /// </summary>
        public override void Hide(string placementName) => MaxSdk.HideMRec(GetPlacement(placementName)?.key);
    }
}
