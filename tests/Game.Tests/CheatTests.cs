using System;
using System.IO;
using System.Reflection;
using CheatSystem;
using DataSystem;
using DataSystem.Money;
using Host;
using TMPro;
using TomatoCrazy;
using TomatoFeeding;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.AdsSystem.AdsServices.Fake;
using VelvaLin.SaveGameSystem;
using VelvaLin.WindowSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The constructor resets the static cheat state. xUnit makes a new instance for each test, so
    /// this runs before every one.
    /// </summary>
    public class CheatTests
    {
        readonly Player p = new Player();

        /// <summary>Each test starts with the in-game cheat UI as a new session has it.</summary>
        public CheatTests()
        {
            CheatDI.cheatUiInGame_IsOn = true;
            CheatDI.cheatUiInGame_Content_IsVisible = false;
            CheatDI.hideGameUI = null;
            TomatoCrazyMode.IsShowUI = true;
        }

        void Run(params string[] commands)
        {
            foreach (var c in commands)
                p.Run(c);
        }

        /// <summary>The password as PopupEnableCheat compares it: the string its Enable handler loads (ldstr of a user string).</summary>
        static string Password()
        {
            // The handler is non-public, so it is reached by reflection.
            var method = typeof(PopupEnableCheat).GetMethod("ButtonEnableCheat_OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
            var il = method.GetMethodBody().GetILAsByteArray();
            // ldstr (0x72) is followed by a 4-byte little-endian token whose high byte 0x70 marks
            // the user-string heap, so il[i + 4] is that high byte. The bound keeps the whole
            // token inside the array, and the first match is returned.
            for (int i = 0; i + 4 < il.Length; i++)
                if (il[i] == 0x72 && il[i + 4] == 0x70)
                    return method.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
            // This throws rather than return something else, so a handler without a string fails
            // here rather than at the popup.
            throw new InvalidOperationException("no string in the password check");
        }

        static string Text(string path) => Player.Find(path).GetComponent<TextMeshProUGUI>().text;

        static float Alpha(string path) => Player.Find(path).GetComponent<CanvasGroup>().alpha;

        static bool Shown(string path) => Player.Find(path) != null;

        /// <summary>Home, with the cheats enabled by the password and the cheat panel open.</summary>
        void HomeWithCheatPanel()
        {
            Play.Scene(HomeScene.Build);
            // The password typed is the one the handler compares against, read from its own code.
            Run("key F2", "wait 0.5", "type Password " + Password(), "click Enable", "click OpenCheatPanel", "wait 0.5");
            Assert.True(WindowManager.IsOpen<PopupCheatManager>());
        }

        /// <summary>Fresh ads (kept across scenes otherwise), loaded.</summary>
        static void FreshAds()
        {
            // DestroyImmediate makes sure the old "Ads" is gone before the new one is built.
            UnityEngine.Object.DestroyImmediate(GameObject.Find("Ads"));
            AdsSetup.Build();
            Engine.Run(2.5f);
        }

        static string Console(Action run)
        {
            var output = new StringWriter();
            var previous = System.Console.Out;
            System.Console.SetOut(output);
            try { run(); } finally { System.Console.SetOut(previous); }
            return output.ToString();
        }

        // job 1: six taps within 3 s of each other (a longer pause starts over) or F2 open the password popup; a wrong password enables nothing,
        // the right one enables the cheats, kept after a restart, and the popup's button then opens the cheat panel
        [Fact]
        public void Six_quick_taps_or_F2_open_the_password_popup_and_only_the_right_password_enables_the_cheat_panel_kept_after_a_restart()
        {
            Play.WithFreshData(() =>
            {
                Play.Scene(HomeScene.Build);
                // Taps 2.5 s apart keep the count going. The extra 1 s wait makes a 3.5 s gap,
                // which starts the count over, so the next five taps still do not open the popup
                // and the sixth one does.
                for (int i = 0; i < 5; i++) Run("click CheatOpener", "wait 2.5");
                Run("wait 1");
                for (int i = 0; i < 5; i++) Run("click CheatOpener", "wait 2.5");
                Assert.False(WindowManager.IsOpen<PopupEnableCheat>());
                Run("click CheatOpener", "wait 0.5");
                Assert.True(WindowManager.IsOpen<PopupEnableCheat>());
                Run("click PopupEnableCheat/Content/Close", "wait 0.5", "key F2", "wait 0.5");
                Assert.True(WindowManager.IsOpen<PopupEnableCheat>());

                // A wrong password enables nothing, so the OpenCheatPanel click opens no panel.
                Run("type Password 1234", "click Enable", "click OpenCheatPanel", "wait 0.5");
                Assert.False(CheatDI.cheatEnabled || WindowManager.IsOpen<PopupCheatManager>());
                Run("type Password " + Password(), "click Enable", "click OpenCheatPanel", "wait 0.5");
                Assert.True(CheatDI.cheatEnabled && WindowManager.IsOpen<PopupCheatManager>());

                Engine.Quit();
                SaveGame.Init();
                Play.Scene(HomeScene.Build);
                // After the restart, F2 and the popup's button reach the panel without the
                // password being typed again.
                Run("key F2", "wait 0.5", "click OpenCheatPanel", "wait 0.5");
                Assert.True(WindowManager.IsOpen<PopupCheatManager>());
            });
        }

        // job 2: Add money adds its amount to the wallet, and the coin display counts to it
        [Fact]
        public void Add_money_adds_its_amount_to_the_wallet_and_the_coin_display()
        {
            Play.WithFreshData(() =>
            {
                HomeWithCheatPanel();
                Assert.Equal(":  + 1000 Coin", Text("AddMoney/Label"));
                // 2 × 1000 gives 2000 coins. The 1 s lets the display count up to "2,000".
                Run("click AddMoney", "click AddMoney", "wait 1");
                Assert.Equal(2000m, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal("2,000", Text("TextCoin"));
            });
        }

        // job 3: Show rewarded and show interstitial (once the interstitial's conditions hold) open the fake full-screen ad; hide all banners / MRecs hide them
        [Fact]
        public void Show_rewarded_and_interstitial_open_the_fake_ad_and_hide_all_banners_and_MRecs_hide_them()
        {
            Play.WithFreshData(() =>
            {
                HomeWithCheatPanel();
                FreshAds();
                Run("click ShowRewarded", "wait 0.1");
                Assert.Equal("Rewarded Ad", Player.Find("FakeAdsFullScreen/Title").GetComponent<Text>().text);
                Run("click Finish");
                Assert.False(Shown("FakeAdsFullScreen"));

                // Without mini-game wins the interstitial is refused and prints the failure. Two
                // wins in different modes let it show at 816.
                var log = Console(() => Run("click ShowInter", "wait 0.1"));
                Assert.Contains("---Show Inter Failed---", log);
                Assert.False(Shown("FakeAdsFullScreen"));
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoFeeding);
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoJigsaw);
                Run("click ShowInter", "wait 0.1");
                Assert.Equal("Interstitial Ad", Player.Find("FakeAdsFullScreen/Title").GetComponent<Text>().text);
                Run("click Skip");

                AdsManager.Banner.Show();
                Engine.Run(1.1f);
                Assert.True(Shown("FakeAdsBanner"));
                Run("click HideAllBanner");
                Assert.False(AdsManager.Banner.IsAnyShowing() || Shown("FakeAdsBanner"));
                AdsManager.MRec.Show();
                // The MRec is drawn on the same FakeAdsBanner object.
                Assert.True(Shown("FakeAdsBanner"));
                Run("click HideAllMRec");
                Assert.False(Shown("FakeAdsBanner"));
            });
        }

        // job 3: the fake ads' active mode cycles On → OnlyOnEditor → Off → On (off: no fake ad is ready) and the show mode Normal ↔ Silent
        // (silent: the ad ends as finished unseen); the mediation debugger prints through the AppLovin stand-in
        [Fact]
        public void Fake_ads_modes_cycle_and_the_fake_service_follows_and_the_mediation_debugger_prints()
        {
            Play.WithFreshData(() =>
            {
                HomeWithCheatPanel();
                FreshAds();
                var fake = FakeAdsService.instance;
                // The panel is reopened so its labels are read with the ads just rebuilt.
                Run("click PopupCheatManager/Content/Close", "wait 0.5", "click OpenCheatPanel", "wait 0.5");
                Assert.Equal("Change Fake Ads Active Mode (Now 'On')", Text("AdsActiveMode/Label"));
                Run("click AdsActiveMode");
                // OnlyOnEditor still leaves the rewarded ready here. Only Off makes no fake ad
                // ready.
                Assert.Equal((FakeAdsActiveMode.OnlyOnEditor, true), (fake.ActiveMode, AdsManager.Rewarded.IsAnyReady()));
                Run("click AdsActiveMode");
                Assert.Equal((FakeAdsActiveMode.Off, false), (fake.ActiveMode, AdsManager.Rewarded.IsAnyReady()));
                Assert.Equal("Change Fake Ads Active Mode (Now 'Off')", Text("AdsActiveMode/Label"));
                Run("click ShowRewarded", "wait 0.1");
                Assert.False(Shown("FakeAdsFullScreen"));
                Run("click AdsActiveMode");
                Assert.Equal((FakeAdsActiveMode.On, true), (fake.ActiveMode, AdsManager.Rewarded.IsAnyReady()));

                Run("click AdsShowMode");
                Assert.Equal(FakeAdsShowMode.Silent, fake.ShowMode);
                // In silent mode the show succeeds without the full-screen UI ever appearing.
                var silent = AdsManager.Rewarded.Show();
                Run("wait 0.1");
                Assert.True(silent.Result.Success && !Shown("FakeAdsFullScreen"));
                Run("click AdsShowMode");
                Assert.Equal(FakeAdsShowMode.Normal, fake.ShowMode);
                Assert.Equal("Change Fake Ads Show Mode (Now 'Normal')", Text("AdsShowMode/Label"));

                Assert.Contains("[MAX] mediation debugger", Console(() => Run("click MediationDebugger")));
            });
        }

        // job 4: Unlock all Tomato levels unlocks every Feeding level and every Jigsaw level (the level to play stays)
        [Fact]
        public void Unlock_all_Tomato_levels_unlocks_every_Feeding_and_Jigsaw_level()
        {
            Play.WithFreshData(() =>
            {
                HomeWithCheatPanel();
                Assert.Equal(0, TomatoFeedingModeDI.LEVEL_UNLOCKED);
                Run("click UnlockAllLevels");
                // LEVEL_UNLOCKED counts from 0, so the last Feeding level is Count − 1.
                Assert.Equal(TomatoFeedingModeDI.LIST_LEVELS.Count - 1, TomatoFeedingModeDI.LEVEL_UNLOCKED);
                var jigsaw = TomatoJigsaw.Player.Level.GetCurrentModeData("tomato_jigsaw_mode");
                int jigsawLevels = Resources.Load<TomatoJigsaw.JigsawLevelConfig>("TomatoJigsaw/JigsawLevels").levels.Count;
                // Jigsaw's highest level becomes the level count, while the current level stays at
                // 1.
                Assert.Equal((jigsawLevels, 1), (jigsaw.HighestLevel, jigsaw.CurrentLevel));
            });
        }

        // job 4: in Feeding and Jigsaw the overlay shows and hides its content, and the mode's button there hides and shows the game UI;
        // the Crazy mode's game UI follows the panel's Crazy button
        [Fact]
        public void The_show_hide_game_UI_cheats_hide_and_show_each_Tomato_modes_game_UI()
        {
            Play.WithFreshData(() =>
            {
                CheatDI.cheatEnabled = true;
                foreach (var (build, button) in new (Action, string)[] { (TomatoFeedingScene.Build, "FeedingUI"), (TomatoJigsawScene.Build, "JigsawUI") })
                {
                    Play.Scene(build);
                    Run("wait 0.5");
                    // The overlay starts hidden, at alpha 0, and the game UI visible, at alpha 1.
                    Assert.Equal((0f, 1f), (Alpha("CheatRoot"), Alpha("Canvas")));
                    Run("click CheatShowHide");
                    Assert.Equal(1f, Alpha("CheatRoot"));
                    Run("click CheatContent/" + button);
                    Assert.Equal(0f, Alpha("Canvas"));
                    // A second click on the mode's button shows the game UI again, and
                    // CheatShowHide then hides the overlay.
                    Run("click CheatContent/" + button, "click CheatShowHide");
                    Assert.Equal((0f, 1f), (Alpha("CheatRoot"), Alpha("Canvas")));
                }

                HomeWithCheatPanel();
                // The Crazy button turns the Crazy mode's UI off, so its label then offers to show
                // it.
                Run("click CrazyUI");
                Assert.Equal("Show Game UI (TomatoCrazyMode)", Text("CrazyUI/Label"));
                Play.Scene(TomatoCrazyScene.Build);
                Run("wait 0.5");
                Assert.Equal(0f, Alpha("Canvas"));
                // Setting the flag directly shows that the Crazy canvas follows it on the next
                // check.
                TomatoCrazyMode.IsShowUI = true;
                Run("wait 0.1");
                Assert.Equal(1f, Alpha("Canvas"));
            });
        }

        // job 4: the in-game cheat overlay shows only with the cheats enabled; its on/off button turns it off, the panel's button on again
        [Fact]
        public void The_in_game_cheat_overlay_turns_off_from_itself_and_on_from_the_cheat_panel()
        {
            Play.WithFreshData(() =>
            {
                Play.Scene(TomatoJigsawScene.Build);
                Run("wait 0.5");
                // With fresh data the cheats are not enabled, so no overlay appears.
                Assert.False(Shown("CheatOnOff"));

                HomeWithCheatPanel();
                Play.Scene(TomatoJigsawScene.Build);
                Run("wait 0.5", "click CheatOnOff");
                // The overlay's own button turns it off, and it stays off until the panel turns it
                // on again.
                Assert.False(Shown("CheatOnOff"));

                HomeWithCheatPanel();
                Assert.Equal("Enable Cheat UI In game", Text("CheatUiInGameOnOff/Label"));
                Run("click CheatUiInGameOnOff");
                Assert.Equal("Disable Cheat UI In game", Text("CheatUiInGameOnOff/Label"));
                Play.Scene(TomatoJigsawScene.Build);
                Run("wait 0.5");
                Assert.True(Shown("CheatOnOff"));
            });
        }
    }
}
