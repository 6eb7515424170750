/*
 * Tests the coin display, money and inventory services, amount arithmetic, event history and the
 * save helpers, mostly through static DI entry points. Scene tests load a demo scene and drive it
 * with text commands (click, wait, menu), then read the coin label, which counts toward the stored
 * amount and so lags behind MoneyDI. Data tests call the services directly and use Restart between
 * writing and reading back, so every value asserted after it had to survive a reload. All tests
 * except the arithmetic one run inside fresh data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using DataSystem;
using DataSystem.Money;
using DataSystem.OpenGame;
using DataSystem.Setting;
using GameItemSystem;
using Host;
using TMPro;
using UnityEngine;
using VelvaLin.SaveGameSystem;
using VelvaLin.UserEventHistorySystem;
using Xunit;

namespace Game.Tests
{
    public class MoneyTests
    {
        /// <summary>
        /// The arithmetic test does not use this; it only works on GameItemData instances built in
        /// place.
        /// </summary>
        static void WithData(Action test) => Play.WithFreshData(test);

        /// <summary>Quit, then a new start of the game on the same folder.</summary>
        static void Restart()
        {
            // Quit comes before SaveGame.Init, so the values read afterwards come from the
            // reloaded save.
            Engine.Quit();
            SaveGame.Init();
        }

        static string Coins() => Player.Find("TextCoin").GetComponent<TextMeshProUGUI>().text;

        /// <summary>
        /// Each command runs on a new Player; the first test instead keeps one Player for all of
        /// its commands.
        /// </summary>
        static void Run(params string[] commands) { foreach (var c in commands) new Player().Run(c); }

        // job 1: the demo's buttons add coins and MoneyDI spends them, the display counts to the new amount; a spend beyond the coins owned is refused; the coins stay after a restart
        [Fact]
        public void TestMoneyDisplayer_buttons_add_and_spend_coins_counted_on_screen_and_kept()
        {
            WithData(() =>
            {
                Play.Scene(TestMoneyDisplayerScene.Build);
                var results = new List<MoneyTransactionResult>();
                // Records each transaction's result in order, so the final check covers both the
                // adds and the spends; `using` disposes the subscription when the lambda ends.
                using var subscription = MoneyDI.onTransaction.Subscribe(t => results.Add(t.result));
                var player = new Player();
                Assert.Equal("0", Coins());

                player.Run("click ButtonPlusCoin");
                player.Run("wait 3");
                Assert.Equal("200", Coins());

                player.Run("click ButtonPlusCoinFromObjectInWorld");
                // From 200 the chest button adds 300 and ButtonPlusCoin adds 200 more, so the
                // total is 700 before the spend of 500.
                player.Run("click ButtonPlusCoin");
                player.Run("wait 3");
                MoneyDI.MinusMoney("coin", 500, "test", "spend");
                Play.Frames(10);
                // Ten frames after the spend the label is still counting down from 700 to 200, so
                // it must lie strictly between them.
                Assert.InRange(int.Parse(Coins()), 201, 699);
                player.Run("wait 1");
                Assert.Equal("200", Coins());
                // Only 200 is left, so this second spend of 500 is refused with NotEnough and the
                // label stays at 200.
                MoneyDI.MinusMoney("coin", 500, "test", "spend");
                player.Run("wait 1");
                Assert.Equal("200", Coins());
                Assert.Equal(200m, MoneyDI.GetAmount(MoneyType.Coin));
                // Three adds and the first spend succeed, then the refused spend is last.
                Assert.Equal(new[] { MoneyTransactionResult.Success, MoneyTransactionResult.Success, MoneyTransactionResult.Success, MoneyTransactionResult.Success, MoneyTransactionResult.NotEnough }, results);
                Assert.Equal(700f, UEHistory.GetTotalAmount("money_plus", "coin"));
                // The minus total is 500, not 1000, so the refused spend leaves no history.
                Assert.Equal(500f, UEHistory.GetTotalAmount("money_minus", "coin"));

                Restart();
                Assert.Equal(200m, MoneyDI.Coin.Amount);
                Play.Scene(TestMoneyDisplayerScene.Build);
                Assert.Equal("200", Coins());
                // Gems start at zero, so any spend is refused and the amount stays 0.
                Assert.Equal(MoneyTransactionResult.NotEnough, MoneyDI.MinusMoney("gem", 1).result);
                Assert.Equal(0m, MoneyDI.Gem.Amount);
            });
        }

        // issue 23 job 1: each button's coins fly to the count and land on it; the count shows the new amount as the last lands
        [Fact]
        public void TestMoneyDisplayer_coins_fly_to_the_count_which_reaches_the_amount_as_they_land()
        {
            WithData(() =>
            {
                Play.Scene(TestMoneyDisplayerScene.Build);
                var text = Player.Find("TextCoin").transform;
                // Each tuple gives the button, the world position its coins start from and the
                // cumulative label it should reach: 0 + 300 = 300, then 300 + 200 = 500.
                foreach (var (button, start, total) in new[] { ("ButtonPlusCoinFromObjectInWorld", Player.Find("Chest").transform.position, "300"), ("ButtonPlusCoin", Player.Find("GameItemEmissionAndFlyEffectUI").transform.position, "500") })
                {
                    string before = Coins();
                    // At 0.52 s after the click, every coin cell must still be within 1.1 units of
                    // its start.
                    Run("click " + button, "wait 0.52");
                    var cells = Player.Find("GameItemEmissionAndFlyEffectUI").transform.Cast<Transform>().ToList();
                    Assert.NotEmpty(cells);
                    Assert.All(cells, c => Assert.InRange(UnityEngine.Vector2.Distance(c.position, start), 0f, 1.1f));
                    // At about 1.4 s the label is unchanged; by about 2.4 s it shows the total and
                    // every cell sits on the label.
                    Run("wait 0.9");
                    Assert.Equal(before, Coins());
                    Run("wait 1");
                    Assert.Equal(total, Coins());
                    Assert.All(cells, c => Assert.Equal(0f, UnityEngine.Vector3.Distance(c.position, text.position), 2));
                    // Lets the effect finish so the next button starts from a settled label.
                    Run("wait 1.5");
                }
            });
        }

        // issue 23 job 2: AddCoinButton's rewarded ad adds the bonus when finished, nothing when skipped
        [Fact]
        public void AddCoinButton_adds_its_bonus_only_for_a_finished_rewarded_ad()
        {
            WithData(() =>
            {
                Play.Scene(TestMoneyDisplayerScene.Build);
                Run("wait 2.5");
                Assert.Equal("+1,000", Player.Find("ButtonAddCoin/Label").GetComponent<TextMeshProUGUI>().text);
                // The click opens a rewarded ad with a Skip button; skipping it must leave the
                // coins at 0.
                Run("click ButtonAddCoin", "wait 0.5");
                Assert.NotNull(Player.Find("Skip"));
                Run("click Skip", "wait 1");
                Assert.Equal("0", Coins());
                // The second ad is finished, so the bonus of 1000 is added and the label shows it
                // with a group separator.
                Run("click ButtonAddCoin", "wait 2.5", "click ButtonAddCoin", "wait 0.5", "click Finish", "wait 1");
                Assert.Equal("1,000", Coins());
                Assert.Equal(1000m, MoneyDI.GetAmount(MoneyType.Coin));
            });
        }

        // job 3
        [Fact]
        public void InventoryDI_adds_spends_and_unpacks_items_kept_across_a_restart()
        {
            WithData(() =>
            {
                var changed = new List<string>();
                // Collects the id of each changed item in order, for the sequence check after
                // unpacking.
                using var subscription = InventoryDI.OnGameItemChanged.Subscribe(changed.Add);

                Assert.False(InventoryDI.HasInInventory("Hint"));
                InventoryDI.Add("Hint", 5L);
                Assert.Equal(5, InventoryDI.GetAmount("Hint"));
                // 5 − 2 leaves 3; the next spend of 10 exceeds the held amount, so it returns
                // false and the amount stays 3.
                Assert.True(InventoryDI.Singleton.MinusAmount("Hint", 2L));
                Assert.False(InventoryDI.Singleton.MinusAmount("Hint", 10L));
                Assert.Equal(3, InventoryDI.GetAmount("Hint"));

                InventoryDI.Add("Knife", 2L);
                // Add without an amount adds one: 2 + 1 = 3.
                InventoryDI.Add("Knife");
                Assert.Equal(3, InventoryDI.GetAmount("Knife"));
                Assert.True(InventoryDI.HasInInventory("Knife"));
                Assert.False(InventoryDI.HasInInventory("Shield"));

                // Returns the pack followed by its contents, and each content item links back to
                // the pack through linkedPermanentData.
                List<GameItemData> unpacked = InventoryDI.AddUnpackComplete(GameItemTable.CreateDataInstance("StarterPack"));
                Assert.Equal(new[] { "StarterPack", "Knife", "Shield" }, unpacked.Select(d => d.id));
                Assert.All(unpacked.Skip(1), d => Assert.Same(unpacked[0], d.linkedPermanentData));
                // Hint appears twice, for the add and the accepted spend; the refused spend raises
                // no change.
                Assert.Equal(new[] { "Hint", "Hint", "Knife", "Knife", "StarterPack", "Knife", "Shield" }, changed);

                Restart();
                Assert.Equal(3, InventoryDI.GetAmount("Hint"));
                // Knife stays 3 after unpacking, so the pack's Knife is not counted in the
                // standalone Knife amount; likewise Shield is not in the inventory.
                Assert.Equal(3, InventoryDI.GetAmount("Knife"));
                Assert.Equal(1, InventoryDI.GetAmount("StarterPack"));
                // The pack's contents are stored as child nodes under the pack's own save node.
                SGNode pack = SG.GetNode("inventory", "nonSingleton", "StarterPack", "StarterPack");
                Assert.Equal(new[] { "Knife", "Shield" }, pack.childsNode.Select(n => n.Get<GameItemData>().id));
                // Spending 4 of 3 is refused; spending exactly 3 leaves zero, and then
                // HasInInventory is false.
                Assert.False(InventoryDI.Singleton.MinusAmount("Hint", 4L));
                Assert.True(InventoryDI.Singleton.MinusAmount("Hint", 3L));
                Assert.False(InventoryDI.HasInInventory("Hint"));
                Assert.False(InventoryDI.HasInInventory("Shield"));
            });
        }

        // job 4: plus, minus, multiply and divide on each amount type, with each rounding
        [Fact]
        public void Amount_calculators_compute_each_operation_on_each_amount_type_with_each_rounding()
        {
            // Every start holds 7: plus 2 gives 9 and minus 3 gives 4. Times 1.5 gives 10.5, which
            // becomes 10, 11 or 10; divided by 2 gives 3.5, which becomes 4, 4 or 3; divided by 5
            // gives 1.4, which becomes 1, 2 or 1. Default matches rounding half to even.
            var cases = new (string op, RoundType round, decimal expected)[]
            {
                ("plus", RoundType.Default, 9), ("minus", RoundType.Default, 4),
                ("multi", RoundType.Default, 10), ("multi", RoundType.UP, 11), ("multi", RoundType.DONW, 10),
                ("divide", RoundType.Default, 4), ("divide", RoundType.UP, 4), ("divide", RoundType.DONW, 3),
                ("divide5", RoundType.Default, 1), ("divide5", RoundType.UP, 2), ("divide5", RoundType.DONW, 1),
            };
            // The same value 7 is stored as long, decimal and BigInteger, so each case runs once
            // per AmountType.
            var starts = new Func<GameItemData>[]
            {
                () => { var d = new GameItemData(); d.SetAmount(7L); return d; },
                () => { var d = new GameItemData(); d.SetAmount(7m); return d; },
                () => { var d = new GameItemData(); d.SetAmount(new BigInteger(7)); return d; },
            };
            foreach (var start in starts)
                foreach (var (op, round, expected) in cases)
                {
                    GameItemData data = start();
                    AmountType type = data.AmountType;
                    switch (op)
                    {
                        case "plus": data.PlusAmount(2L); break;
                        case "minus": data.MinusAmount(3m); break;
                        case "multi": data.MultiAmount(1.5m, round); break;
                        case "divide": data.DivideAmount(2L, round); break;
                        case "divide5": data.DivideAmount(new BigInteger(5), round); break;
                    }
                    // Assert.True with a message, so a failure names the type, operation and
                    // rounding; the next check requires the operation to keep the AmountType.
                    Assert.True(expected == data.AmountDecimal, $"{type} {op} {round}: {data.AmountDecimal}");
                    Assert.Equal(type, data.AmountType);
                }

            // a boxed int (AmountType.Int) unboxes in each calculator
            Assert.Equal(7L, AmountCalculator_Long.Unboxing(7, AmountType.Int));
            Assert.Equal(7m, AmountCalculator_Decimal.Unboxing(7, AmountType.Int));
            Assert.Equal(new BigInteger(7), AmountCalculator_BigInt.Unboxing(7, AmountType.Int));
        }

        // job 5, with the other save helpers (start count, mini-game tracking, dark mode): all read back after a restart
        [Fact]
        public void UEHistory_and_save_helpers_keep_amounts_per_day_range_and_total_across_a_restart()
        {
            WithData(() =>
            {
                var day = new DateTime(2024, 3, 30);
                var changes = new List<string>();
                using var subscription = UEHistory.onChanged.Subscribe(c => changes.Add(c.eventName + "!" + c.eventParameter));
                // The spaced names are stored under the underscored names: the day's lemon_trap
                // amount reads 2 + 3 = 5 after the restart.
                UEHistory.PlusAmountOfDate(day, "mini game win", "lemon trap", 2);
                UEHistory.PlusAmountOfDate(day, "mini_game_win", "lemon_trap", 3);
                UEHistory.PlusAmountOfDate(day.AddDays(1), "mini_game_win", "lemon_trap", 1);
                UEHistory.PlusAmountOfDate(day.AddDays(3), "mini_game_win", "lemon_trap", 4);
                // An entry with a name but no parameter, counted apart from the lemon_trap
                // entries.
                UEHistory.PlusAmountOfDate(day, "mini_game_win", 7);
                // Set replaces the next day's amount of 1 with 6.
                UEHistory.SetAmountOfDate(day.AddDays(1), "mini_game_win", "lemon_trap", 6);
                // The first notification already carries the underscored form of the spaced names.
                Assert.Equal("mini_game_win!lemon_trap", changes[0]);

                OpenGameDI.IncreaseNumberOfTimeOpenGame();
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.LemonTrap);
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.LemonTrap);
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoJigsaw);
                TrackingDI.IncreaseMiniGameNumberLose(MiniGameId.TomatoCrazy);
                var darkModes = new List<bool>();
                using var darkSubscription = SettingDI.onDarkModeChanged.Subscribe(darkModes.Add);
                SettingDI.DarkMode = true;
                SettingDI.DarkMode = true;

                Restart();
                OpenGameDI.IncreaseNumberOfTimeOpenGame();
                Assert.Equal(5f, UEHistory.GetAmountOfDate(day, "mini_game_win", "lemon_trap"));
                // The list overload returns only the entry without a parameter, 7, so 7 + 5 = 12.
                Assert.Equal(12f, UEHistory.GetAmountOfDate(day, new List<string> { "mini_game_win" }) + UEHistory.GetAmountOfDate(day, "mini_game_win", "lemon_trap"));
                // The range covers the first two days only: 5 + 6 = 11; the 4 on the third day
                // after is outside it.
                Assert.Equal(11f, UEHistory.GetAmountInDateRange(day, day.AddDays(2), "mini_game_win", "lemon_trap"));
                // The totals are 5 + 6 + 4 = 15, and adding the parameterless 7 gives 22, which a
                // range reaching the last day also returns.
                Assert.Equal(15f, UEHistory.GetTotalAmount("mini_game_win", "lemon_trap"));
                var search = new List<UEHSearchData> { new UEHSearchData { name = "mini_game_win", parameter = "lemon_trap" }, new UEHSearchData { name = "mini_game_win" } };
                Assert.Equal(22f, UEHistory.GetTotalAmount(search));
                Assert.Equal(22f, UEHistory.GetAmountInDateRange(day, day.AddDays(3), search));

                // One open before the restart and one after.
                Assert.Equal(2, OpenGameDI.NumberOfTimeOpenGame);
                Assert.Equal(1, OpenGameDI.GetRetention());
                Assert.True(OpenGameDI.IsIn24hFromFirstTimeOpenGame());
                // LemonTrap wins 2, all wins 3 (with TomatoJigsaw) and losses 1.
                Assert.Equal((2, 3, 1), (TrackingDI.GetMiniGameNumberWin(MiniGameId.LemonTrap), TrackingDI.GetTotalMiniGameNumberWin(), TrackingDI.GetTotalMiniGameNumberLose()));
                Assert.True(SettingDI.DarkMode);
                // Setting the same value twice raises only one notification.
                Assert.Equal(new[] { true }, darkModes);
            });
        }

        // issue 33: after days away, a day is counted once however often the game opens on it
        [Fact]
        public void OpenGameDI_counts_a_day_once_after_days_away()
        {
            WithData(() =>
            {
                // The first and last opens are five days back with one day counted, so three opens
                // today must add exactly one day.
                SG.root["openGame"]["firstTimeOpenGame"] = SG.root["openGame"]["lastTimeOpenGame"] = DateTime.Now.AddDays(-5);
                SG.root["openGame"]["numberOfDayOpenGame"] = 1;
                for (int i = 0; i < 3; i++)
                    OpenGameDI.IncreaseNumberOfTimeOpenGame();
                Assert.Equal(2, OpenGameDI.NumberOfDayOpenGame);
            });
        }

        // job 6: the demo's two context-menu entries, run as the inspector does
        [Fact]
        public void TestGameItemSystem_menu_Add_loads_by_address_and_TestPerformance_adds_100000_coins()
        {
            WithData(() =>
            {
                Play.Scene(TestGameItemSystemScene.Build);
                var logs = new List<string>();
                // Collects log messages while the Add entry runs; it is removed in finally, so a
                // failing assertion does not leave it attached.
                Application.LogCallback log = (message, stack, type) => logs.Add(message);
                Application.logMessageReceived += log;
                try
                {
                    // The "menu" command runs the named component's context-menu entry, as the
                    // inspector does.
                    new Player().Run("menu TestGameItemSystem Add");
                    Assert.Contains("[AdressablePrefabDownloader] Sprite '' loaded: True", logs);
                }
                finally
                {
                    Application.logMessageReceived -= log;
                }

                new Player().Run("menu TestGameItemSystem TestPerformance");
                // TestPerformance's coins are read from the non-singleton inventory as a long.
                Assert.Equal(100000L, InventoryDI.NonSingleton.GetTotalAmountLong("Coin"));
            });
        }
    }
}
