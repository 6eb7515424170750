/*
 * Builds the ads objects once under a root that survives scene loads. It creates two ad services,
 * each with one placement per format, and an AdsManager that lists both and has a manager for each
 * format with its own selector component. A canvas with sorting order 1000 holds the fake ad
 * panels, which are built inactive.
 */
using System.Collections.Generic;
using AdsSystem.AdsConditions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.AdsSystem.AdsServices.AppLovin;
using VelvaLin.AdsSystem.AdsServices.Fake;
using B = Host.Build;

namespace Host
{
    /// <summary>The ads, kept across scenes: the AdsManager with its six sub-managers, the fake ads service (on) and AppLovin MAX (on its stand-in),
    /// and the fake ads UIs on a canvas above every other: full-screen (Finish, Skip, Fail), banner/MRec, app open (Continue, AppOpenFail).</summary>
    public static class AdsSetup
    {
        public static void Build()
        {
            // An existing AdsManager means the objects already survive from an earlier scene, so a
            // repeated build would only create duplicates.
            if (Object.FindObjectOfType<AdsManager>() != null) return;
            Engine.Build(() =>
            {
                var root = new GameObject("Ads");
                Object.DontDestroyOnLoad(root);

                var fake = root.AddComponent<FakeAdsService>();
                // B.Set assigns a field by name and returns its target, which is what allows the
                // nested sub-service setup below.
                B.Set(fake, "activeMode", FakeAdsActiveMode.On);
                B.Set(fake, "banner", B.Set(new FakeBannerAdsService(), "listBannerPlacement", Placements("Banner")));
                B.Set(fake, "interstitial", B.Set(new FakeInterstitialAdsService(), "listPlacement", Placements("Interstitial")));
                B.Set(fake, "rewarded", B.Set(new FakeRewardedAdsService(), "listRewardedPlacement", Placements("CheckAvailable")));
                B.Set(fake, "appOpen", B.Set(new FakeAppOpenAdsService(), "listAppOpenPlacement", Placements("AppOpen")));
                B.Set(fake, "native", new FakeNativeAdsService { listPlacementAndroid = Placements("Native") });
                B.Set(fake, "mRec", B.Set(new FakeMRecAdsService(), "listPlacement", Placements("MRec")));

                var max = root.AddComponent<AppLovinAdsService>();
                B.Set(max, "sdkKey", "stand-in-sdk-key");
                B.Set(max, "banner", B.Set(new AppLovinBannerAdsService(), "listPlacement", Placements("MaxBanner")));
                B.Set(max, "interstitial", B.Set(new AppLovinInterstitialAdsService(), "listPlacement", Placements("MaxInterstitial")));
                B.Set(max, "rewarded", B.Set(new AppLovinRewardedAdsService(), "listPlacement", Placements("MaxRewarded")));
                B.Set(max, "appOpen", B.Set(new AppLovinAppOpenAdsService(), "listPlacement", Placements("MaxAppOpen")));
                B.Set(max, "mRec", B.Set(new AppLovinMRecAdsService(), "listPlacement", Placements("MaxMRec")));

                var manager = root.AddComponent<AdsManager>();
                // The fake service comes first in the list and the second service after it.
                B.Set(manager, "listAdsService", new List<AdsService> { fake, max });
                B.Set(manager, "adsCheckingInterval", 10f);
                B.Set(manager, "banner", new BannerAdsManager { adsSelector = Selector(root), defaultPosition = BannerPosition.Bottom, defaultSize = BannerSize.None });
                // Interstitials are the only format given a condition.
                B.Set(manager, "interstitial", new InterstitialAdsManager { adsSelector = Selector(root), listCondition = new List<AdsCondition> { new InterConditionNumberFinishMiniGame() } });
                B.Set(manager, "rewarded", new RewardedAdsManager { adsSelector = Selector(root) });
                B.Set(manager, "appOpen", new AppOpenAdsManager { adsSelector = Selector(root) });
                B.Set(manager, "native", new NativeAdsManager { adsSelector = Selector(root) });
                // Unlike the other formats, the MRec selector has selectAllReady switched on.
                var mRecSelector = Selector(root);
                mRecSelector.selectAllReady = true;
                B.Set(manager, "mRec", new MRecAdsManager { adsSelector = mRecSelector, defaultPosition = MRecPosition.BottomCenter, defaultSize = new MRecSize() });

                var canvas = (RectTransform)B.Object("FakeAdsCanvas", root.transform, typeof(RectTransform), typeof(Canvas)).transform;
                // Order 1000 keeps the fake ads above the cheat canvas (order 50) and the game
                // canvases.
                canvas.GetComponent<Canvas>().sortingOrder = 1000;

                // The full-screen panels take the screen size at build time.
                var fullScreen = Panel("FakeAdsFullScreen", canvas, Screen.width, Screen.height).gameObject.AddComponent<FakeAdsFullScreenUI>();
                B.Set(fullScreen, "textTitleAds", B.Rect("Title", fullScreen.transform, 800, 100, 0, 400).gameObject.AddComponent<Text>());
                // The three buttons share a row: Finish at x -300, Skip at 0 and Fail at 300, all
                // at y -600 from Button.
                B.Set(fullScreen, "buttonFinish", Button("Finish", fullScreen.transform, -300));
                B.Set(fullScreen, "buttonSkip", Button("Skip", fullScreen.transform, 0));
                B.Set(fullScreen, "buttonFail", Button("Fail", fullScreen.transform, 300));
                // Built inactive, like the banner and app open panels.
                fullScreen.gameObject.SetActive(false);

                // The banner panel is the full screen width and 150 units tall.
                Panel("FakeAdsBanner", canvas, Screen.width, 150).gameObject.AddComponent<FakeAdsBannerUI>().gameObject.SetActive(false);

                var appOpen = Panel("FakeAdsAppOpen", canvas, Screen.width, Screen.height).gameObject.AddComponent<FakeAdsAppOpenUI>();
                B.Set(appOpen, "textAppName", B.Rect("AppName", appOpen.transform, 800, 100, 0, 400).gameObject.AddComponent<TextMeshProUGUI>());
                B.Set(appOpen, "buttonSuccess", Button("Continue", appOpen.transform, -200));
                B.Set(appOpen, "buttonFailed", Button("AppOpenFail", appOpen.transform, 200));
                appOpen.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// "MaxBanner" gives a single placement with name "MaxBanner" and unit "maxbanner-unit".
        /// </summary>
        static List<AdsPlacement> Placements(string name) => new List<AdsPlacement> { new AdsPlacement(name, name.ToLowerInvariant() + "-unit") };

        /// <summary>
        /// Each call adds a new component to the root, so every format manager gets its own
        /// selector.
        /// </summary>
        static PriorityAdsSelector Selector(GameObject root) => root.AddComponent<PriorityAdsSelector>();

        static RectTransform Panel(string name, Transform parent, float width, float height)
        {
            var panel = B.Rect(name, parent, width, height);
            panel.gameObject.AddComponent<Image>().sprite = Sprite.Blank(name);
            return panel;
        }

        static Button Button(string name, Transform parent, float x)
        {
            var button = Panel(name, parent, 250, 120);
            // Buttons sit 600 units below the panel centre; only x varies between them.
            button.anchoredPosition = new Vector2(x, -600);
            B.Rect("Label", button, 250, 120).gameObject.AddComponent<TextMeshProUGUI>().text = name;
            return button.gameObject.AddComponent<Button>();
        }
    }
}
