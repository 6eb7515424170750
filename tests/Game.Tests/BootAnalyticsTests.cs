/*
 * Checks, through the Unity log, that booting, wallet changes, a watched rewarded ad and remote
 * config reads print the expected analytics and config lines. Each test builds a scene with Play,
 * advances frames, and gathers the printed text through Logs, which listens to
 * Application.logMessageReceived only while its action runs. Assertions then look for exact lines
 * or line prefixes. Some state lives across tests, such as the open-game counter and the remote
 * config store, so tests read it first or reset it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalyticsSystem;
using DataSystem.Constants;
using DataSystem.Money;
using DataSystem.OpenGame;
using Firebase.RemoteConfig;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.FirebaseSystem;
using VelvaLin.RemoteConfigSystem;
using VelvaLin.RemoteConfigSystem.RemoteConfigServices;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own scene, and every assertion reads only the lines gathered by Logs or
    /// the state left after the scene runs.
    /// </summary>
    public class BootAnalyticsTests
    {
        /// <summary>The lines logged while the action runs.</summary>
        static List<string> Logs(Action action)
        {
            var logs = new List<string>();
            Application.LogCallback log = (text, stack, type) => logs.Add(type == LogType.Error ? "ERROR " + text : text);
            Application.logMessageReceived += log;
            // The finally block removes the listener even when the action throws, so later tests
            // never add lines to this list.
            try { action(); }
            finally { Application.logMessageReceived -= log; }
            return logs;
        }

        // job 1: the boot starts the SDKs, scales the logos in, fills the loading bar and opens home; each start counts
        [Fact]
        public void Boot_starts_the_sdks_scales_the_logos_in_fills_the_loading_bar_and_opens_home()
        {
            Play.Restart();
            // The counter keeps its value from earlier runs, so the assertion below checks an
            // increase of one rather than a fixed number.
            int opens = OpenGameDI.NumberOfTimeOpenGame;
            Transform logo = null;
            float midScale = 0f, fill = 0f;
            var logs = Logs(() =>
            {
                Play.Scene(BootScene.Build);
                // This is checked before any Play.Frames call, so the count must already rise
                // while Play.Scene builds the boot scene.
                Assert.Equal(opens + 1, OpenGameDI.NumberOfTimeOpenGame);
                Play.Frames(60);
                logo = Player.Find("Logos/LogoTomato").transform;
                midScale = logo.localScale.x;
                // The 600-frame cap makes a boot that never reaches home fail the assertions below
                // rather than hang.
                for (int i = 0; i < 600 && SceneManager.GetActiveScene().name != HomeScene.Name; i++)
                {
                    Play.Frames(1);
                    var bar = Player.Find("LoadingScreen/Loading/Bar");
                    if (bar != null) fill = Mathf.Max(fill, bar.GetComponent<Image>().fillAmount);
                }
            });
            Assert.Contains(logs, l => l.StartsWith("[Firebase] event time_to_load_scene {time: "));
            Assert.True(FirebaseManager.CheckInitSuccess());
            Assert.Contains("[Firebase] remote config fetched 2 values", logs);
            Assert.Contains("[AppsFlyer] start", logs);
            // Every line printed during the boot must be free of the error prefix.
            Assert.DoesNotContain(logs, l => l.StartsWith("ERROR"));
            Assert.InRange(midScale, 0.05f, 0.95f);
            Assert.Equal(HomeScene.Name, SceneManager.GetActiveScene().name);
            Assert.True(fill > 0.9f);
            Assert.NotNull(Player.Find("Menu"));
        }

        // job 2: coins and gems earned and spent through the wallet print their analytics events with amount, where and reason
        [Fact]
        public void Coins_and_gems_earned_and_spent_print_their_analytics_events()
        {
            Play.Scene(() => Host.Build.Add<AnalyticsLogMoneyOnChanged>("Analytics"));
            Play.Frames(1);
            var logs = Logs(() =>
            {
                MoneyDI.Coin.Plus(50, "TomatoFeeding", "Win");
                // Spending one more coin than the balance must print nothing: only three distinct
                // events are expected, and the second is the 20-coin spend.
                MoneyDI.Coin.Minus(MoneyDI.Coin.Amount + 1, "Shop", "Buy");
                MoneyDI.Coin.Minus(20, ObjectGo.HINT, "");
                MoneyDI.Gem.Plus(3, ObjectGo.WIN_GAME, "");
            });
            // Distinct keeps one copy of a repeated line, so events holds, in order, the 50-coin
            // earn, the 20-coin spend and the 3-gem earn.
            var events = logs.Where(l => l.StartsWith("[Firebase] event")).Distinct().ToList();
            Assert.Equal(3, events.Count);
            // The where field joins the two strings given to Plus: "TomatoFeeding" and "Win" give
            // To_TomatoFeeding_Win.
            Assert.Contains("to_gold_amount: 50, where: To_TomatoFeeding_Win, reason: HaveTag}", events[0]);
            Assert.StartsWith("[Firebase] event VS_To_amount_50 {", events[0]);
            Assert.Contains("spend_gold_amount: 20, where: MapLevel, reason: Hint}", events[1]);
            Assert.Contains("to_gem_amount: 3, where: FromWinGame, reason: MoneyBoard}", events[2]);
            Assert.Contains(logs, l => l.StartsWith("[AppsFlyer] event VS_Spend_amount_20 {"));
            Assert.Contains("[Facebook] event to_coin {amount: 50, where: To_TomatoFeeding_Win, reason: HaveTag}", logs);
        }

        // job 3: a rewarded ad shown and watched to its end prints the ABI tracking events: tried, shown, reward earned
        [Fact]
        public void Showing_a_rewarded_ad_prints_its_ABI_tracking_events()
        {
            Play.Scene(() =>
            {
                AdsSetup.Build();
                Host.Build.Object("ABI", null, typeof(ABI_Tracking_Firebase), typeof(ABI_Tracking_AppsFlyer));
            });
            Play.Frames(1);
            // Showing needs a loaded rewarded ad, so this waits up to 600 frames for one.
            for (int i = 0; i < 600 && !AdsManager.Rewarded.IsReady("CheckAvailable"); i++)
                Play.Frames(1);
            var logs = Logs(() =>
            {
                AdsManager.Rewarded.Show("AddCoin", "Test");
                Play.Frames(2);
                // Clicking Finish watches the ad to its end, which is what earns the reward event.
                new Player().Run("click Finish");
                // Waiting until an ad is ready again keeps any events printed after the ad closes
                // inside the captured lines.
                for (int i = 0; i < 1200 && !AdsManager.Rewarded.IsReady("CheckAvailable"); i++)
                    Play.Frames(1);
            });
            // Only a prefix is matched because the scene name that follows "test-" is not fixed.
            Assert.Contains(logs, l => l.StartsWith("[Firebase] event ad_reward_try {ad_network: fake, scene_name: test-"));
            Assert.Contains("[Firebase] event ad_reward_show {ad_network: fake}", logs);
            Assert.Contains("[Firebase] event ad_reward_earn {ad_network: fake}", logs);
            Assert.Contains(logs, l => l.StartsWith("[AppsFlyer] event af_rewarded_ad_eligible {ad_network: fake, scene_name: test-"));
            Assert.Contains("[AppsFlyer] event af_rewarded_displayed {ad_network: fake}", logs);
            Assert.Contains("[AppsFlyer] event af_rewarded_api_called {ad_network: fake}", logs);
        }

        // job 4: a default before the fetch, the fetched value after it, and an error for a key with neither
        [Fact]
        public void Remote_config_reads_defaults_before_the_fetch_and_fetched_values_after()
        {
            // The reset makes the before-fetch reads see defaults and not values fetched by an
            // earlier test.
            FirebaseRemoteConfig.Reset();
            var logs = Logs(() =>
            {
                Play.Scene(TestRemoteConfigSystemScene.Build);
                Play.Frames(10);
            });
            Assert.Contains("[BEFORE FETCH] Value 1: 1", logs);
            Assert.Contains("ERROR Fail! Config key 'StringKey1' doesn't exist", logs);
            Assert.Contains("[BEFORE FETCH] Value: ", logs);
            Assert.Contains("[AFTER FETCH] Value: Hello from remote config", logs);
            // The fetched value must be printed exactly twice.
            Assert.Equal(2, logs.Count(l => l == "[AFTER FETCH] Value 1: 10"));

            // a remote text that is not of the type asked (a number, an enum) is no value, not an exception
            var service = UnityEngine.Object.FindObjectOfType<FirebaseRemoteConfigService>();
            // A text that cannot be read as an int, or a number read as an enum, makes TryGetValue
            // return false.
            Assert.False(service.TryGetValue<int>("StringKey1", out _) || service.TryGetValue<FetchConfigStatus>("NewValue1", out _));
            Assert.True(service.TryGetValue<int>("NewValue1", out var ten) && ten == 10);
        }

        // the boot waits for the fetch at most its timeout: a wait shorter than the fetch ends as a timeout
        [Fact]
        public void Waiting_for_a_fetch_past_its_timeout_gives_Fail_Timeout()
        {
            Play.Scene(() => TestRemoteConfigSystemScene.RemoteConfig(false));
            RemoteConfigManager.FetchConfig();
            // A zero timeout resolves the wait at once as Fail_Timeout, because the fetch has not
            // finished yet.
            var wait = RemoteConfigManager.GetWaitTokenFetchConfig(0f);
            Assert.Equal(FetchConfigStatus.Fail_Timeout, wait.Value);
            Play.Frames(5);
            // The timeout ends only the wait; the fetch itself still succeeds a few frames later.
            Assert.Equal(FetchConfigStatus.Success, RemoteConfigManager.FetchConfigStatus);
        }
    }
}
