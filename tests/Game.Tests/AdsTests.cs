/*
 * These xUnit tests drive the ad placements, the consent popup and the remove-ads flag the way a
 * user would. Each test builds a scene, rebuilds the ads object through Ready so every fake ad has
 * loaded, then acts through Player commands such as "click Skip" and advances time with Engine.Run
 * or Play.Frames. The tests check the results that the show calls complete with, and which screen
 * objects exist. The ads object is kept across scenes, so Ready destroys it and builds it again.
 * Tests that write saved data run inside Play.WithFreshData, and Console captures standard output
 * so log lines can be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AdsSystem.Utility;
using DataSystem;
using DataSystem.Ads;
using GdprSystem;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.AdsSystem.AdsServices.AppLovin;
using VelvaLin.AdsSystem.AdsServices.Fake;
using VelvaLin.SaveGameSystem;
using VelvaLin.WindowSystem;
using Xunit;
using B = Host.Build;

namespace Game.Tests
{
    public class AdsTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// Player.
        /// </summary>
        readonly Player player = new Player();

        /// <summary>
        /// Shown only asks whether Player.Find resolves the path. The tests use it for the fake ad
        /// screens, which are expected to vanish once an ad ends or is hidden.
        /// </summary>
        static bool Shown(string name) => Player.Find(name) != null;

        /// <summary>
        /// The service is looked up on every access, so after Ready rebuilds the ads it returns the
        /// new service, not one left over from an earlier test.
        /// </summary>
        static FakeAdsService Fake => UnityEngine.Object.FindObjectOfType<FakeAdsService>();

        /// <summary>A new scene (the ads are kept across scenes), once every fake ad has had its delay to load (beforeLoad runs before it).</summary>
        static void Ready(Action build = null, Action beforeLoad = null)
        {
            // The canvas is built before the build callback, so a callback can reach it with
            // GameObject.Find("Canvas"), as the window test does.
            Play.Scene(() => { B.Canvas(); build?.Invoke(); });
            // DestroyImmediate removes the surviving ads object at once. AdsSetup.Build then
            // starts from no ads object, and FindObjectOfType finds only the new services.
            UnityEngine.Object.DestroyImmediate(GameObject.Find("Ads"));
            AdsSetup.Build();
            // The callback runs after the ads exist but before any time passes, so it acts while
            // no fake ad has loaded yet.
            beforeLoad?.Invoke();
            // These 2.5 seconds are the load delay the summary refers to. The tests below wait 2.1
            // seconds for a single ad to load again.
            Engine.Run(2.5f);
        }

        static void WithFreshData(Action test) => Play.WithFreshData(test);

        /// <summary>
        /// Console.Out is swapped for a StringWriter and restored in finally, even if run throws.
        /// Later output therefore never goes into the discarded writer. The result is all text
        /// written during run.
        /// </summary>
        static string Console(Action run)
        {
            var output = new StringWriter();
            var previous = System.Console.Out;
            System.Console.SetOut(output);
            try { run(); } finally { System.Console.SetOut(previous); }
            return output.ToString();
        }

        [Fact]
        public void Rewarded_ends_as_the_player_ends_the_fake_ad_and_as_not_ready_once_used_which_asks_for_a_load()
        {
            Ready();
            var rewarded = AdsManager.Rewarded;
            var seen = new List<string>();
            // Each pass shows the ad, ends it with one button, and then shows again at once. It
            // then waits for the requested load, so the next pass starts with a ready ad again.
            foreach (var button in new[] { "Finish", "Skip", "Fail" })
            {
                var wt = rewarded.Show();
                // One frame lets the fake full-screen ad build its objects before the title is
                // read.
                Play.Frames(1);
                Assert.Equal("Rewarded Ad", Player.Find("FakeAdsFullScreen/Title").GetComponent<Text>().text);
                Assert.True(rewarded.IsShowing && !wt.isDone);
                player.Run("click " + button);
                Assert.False(Shown("FakeAdsFullScreen") || rewarded.IsShowing);
                // Finish is expected to count as success, while Skip and Fail both report Success
                // false, as the expected list below spells out.
                seen.Add($"{wt.Result.result} {wt.Result.Success}");

                var again = rewarded.Show();
                // The second show's Result is read without advancing time, so it must complete at
                // once. The used ad is no longer ready, so it completes with NoAdsServiceReady.
                seen.Add(again.Result.result.ToString());
                // The refused show is expected to request a load under the placement name
                // "CheckAvailable".
                Assert.True(Fake.Rewarded.IsLoad("CheckAvailable"));
                // After 2.1 seconds the requested load is expected to have finished.
                Engine.Run(2.1f);
                Assert.True(rewarded.IsReady("CheckAvailable"));
            }
            Assert.Equal(new[] { "Finished True", "NoAdsServiceReady", "Skipped False", "NoAdsServiceReady", "Failed False", "NoAdsServiceReady" }, seen);
        }

        [Fact]
        public void Interstitial_shows_only_after_the_minimum_of_mini_game_wins_and_its_closing_completes_it()
        {
            // Wins and the minimum are saved data, so fresh data keeps these counts from leaking
            // into other tests.
            WithFreshData(() =>
            {
                Ready();
                var interstitial = AdsManager.Interstitial;
                // One win is recorded against a minimum of 1, and the show below is still expected
                // to be refused.
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.LemonTrap);
                PlayerPrefs.SetInt(AdsConstants.KEY_ADS_MIN_WIN_MINI_GAME, 1);
                Assert.Equal(ShowInterstitialResult.NotEnoughCondition, interstitial.Show().Result);
                Assert.False(Shown("FakeAdsFullScreen"));

                // After a second win, recorded in another mini game, the same minimum of 1 lets
                // the interstitial show.
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoCrazy);
                var wt = interstitial.Show();
                Assert.True(interstitial.IsShowing && !wt.isDone);
                Assert.Equal("Interstitial Ad", Player.Find("FakeAdsFullScreen/Title").GetComponent<Text>().text);
                player.Run("click Skip");
                Assert.Equal(ShowInterstitialResult.Skipped, wt.Result);
                Assert.False(interstitial.IsShowing || Shown("FakeAdsFullScreen"));

                // Waiting 2.1 seconds lets an interstitial load again. The final refusal can then
                // only come from the raised minimum of 3 against two wins.
                Engine.Run(2.1f);
                PlayerPrefs.SetInt(AdsConstants.KEY_ADS_MIN_WIN_MINI_GAME, 3);
                Assert.Equal(ShowInterstitialResult.NotEnoughCondition, interstitial.Show().Result);
            });
        }

        [Fact]
        public void Banner_and_MRec_show_at_the_position_and_size_asked_hide_and_MRec_refuses_a_second_in_single_mode()
        {
            Ready();
            var banner = AdsManager.Banner;
            var wt = banner.Show("Banner", BannerPosition.Top, new BannerSize { width = 640, height = 100 });
            // A banner show does not complete at once. It completes only after the fake load time,
            // covered here by 1.1 seconds.
            Assert.False(wt.isDone);
            Engine.Run(1.1f);
            var rect = (RectTransform)Player.Find("FakeAdsBanner").transform;
            // Top is expected to anchor at (0.5, 1), the top centre, and the banner keeps the 640
            // by 100 size it was asked for.
            Assert.Equal((ShowBannerResult.Success, new Vector2(0.5f, 1f), new Vector2(640, 100)), (wt.Result, rect.anchorMin, rect.sizeDelta));
            Assert.True(banner.IsShowing("Banner") && banner.IsAnyShowing());
            banner.HideAll();
            Assert.False(banner.IsShowing("Banner") || Shown("FakeAdsBanner"));

            var mRec = AdsManager.MRec;
            // The MRec is expected to appear on the same FakeAdsBanner object the banner used,
            // which is why rect is still read. Unlike the banner, its Result is ready without
            // waiting.
            var first = mRec.Show(MRecPosition.TopRight, new MRecSize { width = 600, height = 500 });
            Assert.Equal((ShowAdsResult.Success, "MRec", new Vector2(1f, 1f)), (first.Result.Result, first.Result.UsingPlacement.PlacementName, rect.anchorMin));
            Assert.True(Shown("FakeAdsBanner"));
            // A second MRec while the first is showing is refused with AllowOneMRecService.
            var second = mRec.Show(MRecPosition.Centered);
            Assert.Equal((ShowAdsResult.Failed, ShowAdsFailedCause.AllowOneMRecService), (second.Result.Result, second.Result.Cause));
            mRec.Hide("MRec");
            Assert.False(Shown("FakeAdsBanner"));
            // After Hide, a Centered show anchors at (0.5, 0.5) and keeps the 600 by 500 size from
            // the earlier call, although no size is given here.
            Assert.Equal(ShowAdsResult.Success, mRec.Show(MRecPosition.Centered).Result.Result);
            Assert.Equal((new Vector2(0.5f, 0.5f), new Vector2(600, 500)), (rect.anchorMin, rect.sizeDelta));
            mRec.HideAll();
            Assert.False(Shown("FakeAdsBanner"));

            // This also checks the path where the selector does not pick every ready service. The
            // flag is set back so the selector is left as it was found.
            mRec.adsSelector.selectAllReady = false;
            Assert.Equal(ShowAdsResult.Success, mRec.Show().Result.Result);
            mRec.HideAll();
            mRec.adsSelector.selectAllReady = true;
        }

        [Fact]
        public void A_banner_show_adds_the_callers_parameters_to_those_the_after_show_event_carries()
        {
            Ready();
            OnAfterShowBannerData data = null;
            // The handler replaces d.parameters with a new dictionary. The assertion still expects
            // the caller's "where" entry, so the caller's parameters must be added after this
            // handler has run. Disposing the subscription at the end of the test detaches the
            // handler.
            using var subscription = AdsManager.Banner.PhaseEvents.OnAfterShow.Subscribe(d =>
            {
                d.parameters = new Dictionary<object, object> { { "network", "fake" } };
                data = d;
            });
            AdsManager.Banner.Show("Banner", new Dictionary<object, object> { { "where", "home" } });
            Engine.Run(1.1f);
            Assert.Equal(new Dictionary<object, object> { { "network", "fake" }, { "where", "home" } }, data.parameters);
            // HideAll leaves no banner showing for the tests that follow.
            AdsManager.Banner.HideAll();
        }

        [Fact]
        public void The_MRec_window_closed_silently_over_a_shown_window_leaves_the_banner_shown_in_its_place()
        {
            Window under = null, window = null;
            Ready(() =>
            {
                var canvas = (RectTransform)GameObject.Find("Canvas").transform;
                // Both windows fill the canvas. The second uses the window name constant and is
                // registered, and its "poper" field is set so that it records the first window as
                // the one under it.
                under = B.Window(B.Rect("Under", canvas, 1080, 1920), 0f);
                window = B.Window(B.Rect(UIConstants.TEXT_BukkenEstimateCurrentLocationWindow, canvas, 1080, 1920), 0f);
            });
            WindowManager.RegisterWindow(window.name, window);
            B.Set(window, "poper", under);
            under.OpenWindowImmediate();
            window.OpenWindowImmediate();
            // AutoShowMRecAds is added only after both windows are open.
            new GameObject("AutoShowMRecAds").AddComponent<AutoShowMRecAds>();
            Play.Frames(2);
            // Two frames later the fake ad object exists, while the Banner placement reports
            // nothing showing. So the object is expected to hold the MRec.
            Assert.True(Shown("FakeAdsBanner") && !AdsManager.Banner.IsAnyShowing());
            window.CloseImmediateSilent();
            // After a silent close and 1.5 seconds, the banner placement is expected to show in
            // the same object.
            Engine.Run(1.5f);
            Assert.True(AdsManager.Banner.IsAnyShowing() && Shown("FakeAdsBanner"));
            AdsManager.Banner.HideAll();
        }

        [Fact]
        public void The_unsupported_native_service_has_no_placements_to_list_check_or_load()
        {
            var none = new NativeAdsService_NotSupport();
            none.LoadAllPlacementNotReady();
            Assert.Empty(none.GetListPlacementName());
            Assert.False(none.IsAnyReady());
        }

        [Fact]
        public void A_native_ad_fills_the_native_panel_enabled_again_after_a_disable_before_it_was_ready_and_the_app_open_ad_continues_with_success()
        {
            NativePanel panel = null;
            // The panel starts inactive and transparent, and every field it fills is a built child
            // set by name.
            Ready(() =>
            {
                var panelRect = B.Rect("NativePanel", null, 900, 600);
                var group = panelRect.gameObject.AddComponent<CanvasGroup>();
                group.alpha = 0f;
                panelRect.gameObject.SetActive(false);
                panel = panelRect.gameObject.AddComponent<NativePanel>();
                B.Set(panel, "autoShowOnEnable", true);
                B.Set(panel, "canvasGroup", group);
                foreach (var field in new[] { "imageMainIcon", "imageMainBg", "imageChoicesIcon" })
                    B.Set(panel, field, B.Rect(field, panelRect, 100, 100).gameObject.AddComponent<RawImage>());
                foreach (var field in new[] { "textHeadline", "textBody", "textCallToAction", "textStarRating", "textAdvertiser", "textStore", "textPrice" })
                    B.Set(panel, field, B.Rect(field, panelRect, 400, 80).gameObject.AddComponent<TextMeshProUGUI>());
                B.Set(panel, "listImageOptional", new List<RawImage>());
            }, () =>
            {
                panel.gameObject.SetActive(true);
                Play.Frames(1);
                panel.gameObject.SetActive(false);
            });
            // Enabling the panel again after the ads have loaded must fill it within one second
            // and raise its alpha to 1.
            panel.gameObject.SetActive(true);
            Engine.Run(1f);
            string Text(string name) => Player.Find(name).GetComponent<TextMeshProUGUI>().text;
            Assert.Equal(("Lemon and Tomato", "Install", "4.5", "Free"), (Text("textHeadline"), Text("textCallToAction"), Text("textStarRating"), Text("textPrice")));
            Assert.Equal(("fake_native_icon", "fake_native_image"), (Player.Find("imageMainIcon").GetComponent<RawImage>().texture.name, Player.Find("imageMainBg").GetComponent<RawImage>().texture.name));
            Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);

            var appOpen = AdsManager.AppOpen.Show();
            Play.Frames(1);
            Assert.Equal(Application.productName, Player.Find("FakeAdsAppOpen/AppName").GetComponent<TextMeshProUGUI>().text);
            // The first Continue does not end the app open ad. Only a click after 2.1 more seconds
            // completes it with Success.
            player.Run("click Continue");
            Assert.False(appOpen.isDone);
            Engine.Run(2.1f);
            player.Run("click Continue");
            Assert.Equal(ShowAdsResult.Success, appOpen.Result.result);
            Assert.False(Shown("FakeAdsAppOpen") || AdsManager.AppOpen.IsShowing);
        }

        [Fact]
        public void AppLovin_initialises_on_its_stand_in_when_allowed_and_has_no_ad_to_show()
        {
            Ready();
            var max = UnityEngine.Object.FindObjectOfType<AppLovinAdsService>();
            // Before AllowCallInitSDK the service is neither done nor initialised.
            Assert.False(max.done || max.Initialized);
            var said = Console(() =>
            {
                // Initialisation and a load are done inside Console, so their printed lines can be
                // checked below.
                max.AllowCallInitSDK();
                AdsManager.Rewarded.Load("MaxRewarded");
            });
            Assert.True(max.done && max.Initialized);
            Assert.Contains("[MAX] initialised", said);
            Assert.Contains("[MAX] LoadRewardedAd maxrewarded-unit: no ad to show", said);
            // The service joins the rewarded selector's list, but it never becomes ready, so a
            // show on its placement completes with NoAdsServiceReady.
            Assert.Contains(max.Rewarded, AdsManager.Rewarded.adsSelector.listService);
            Assert.False(AdsManager.Rewarded.IsReady("MaxRewarded"));
            Assert.Equal(RewardedShowResult.NoAdsServiceReady, AdsManager.Rewarded.Show("MaxRewarded").Result.result);
        }

        [Fact]
        public void GDPR_accept_stores_the_consent_and_completes_true_and_the_links_open_their_pages()
        {
            Play.Scene(GdprScene.Build);
            // The status is reset to None, so the popup opens instead of completing from an
            // earlier answer.
            GdprDI.GdprStatus = GdprStatus.None;
            var wt = PopupGDPRManager.OpenStatic();
            Engine.Run(0.5f);
            Assert.True(Shown("PopupGDPR"));
            var said = Console(() =>
            {
                player.Run("click TermsOfService");
                player.Run("click PrivacyPolicy");
            });
            Assert.Contains("[Application] OpenURL https://velvalin.com/terms-of-service", said);
            Assert.Contains("[Application] OpenURL https://velvalin.com/privacy-policy", said);
            // Opening the two links prints the URLs but leaves the popup waiting.
            Assert.False(wt.isDone);
            player.Run("click Accept");
            Engine.Run(0.5f);
            // Accept completes the wait with true and stores Accepted. After 0.5 seconds the popup
            // is gone.
            Assert.True(wt.isDone && wt.Result);
            Assert.Equal(GdprStatus.Accepted, GdprDI.GdprStatus);
            Assert.False(Shown("PopupGDPR"));
        }

        [Fact]
        public void The_remove_ads_flag_is_kept_across_a_restart_sends_each_change_and_stops_native_ads()
        {
            WithFreshData(() =>
            {
                Ready();
                var sent = new List<bool>();
                using var subscription = AdsDI.onRemoveAdsForeverChanged.Subscribe(d => sent.Add(d.removedAdsForever));
                Assert.False(AdsDI.IsRemovedAdsForever());
                AdsDI.SetRemovedAdsForeverStatus(true);
                // The flag is set to true twice. The expected events are only true, then false, so
                // a repeated value is expected to send nothing.
                AdsDI.SetRemovedAdsForeverStatus(true);

                // Quitting the engine and then calling SaveGame.Init acts as a restart, after
                // which the saved flag must read back as true.
                Engine.Quit();
                SaveGame.Init();
                Assert.True(AdsDI.IsRemovedAdsForever());
                // With ads removed, native ads report that their show condition is not met.
                Assert.False(AdsManager.Native.IsEnoughConditionShow());
                AdsDI.SetRemovedAdsForeverStatus(false);
                Assert.Equal(new[] { true, false }, sent);
            });
        }
    }
}
