using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DataSystem;
using DataSystem.Money;
using GameItemSystem;
using Host;
using TMPro;
using TomatoFeeding;
using UnityEngine;
using UnityEngine.SceneManagement;
using VelvaLin.SaveGameSystem;
using Xunit;

namespace Game.Tests
{
    public class TomatoFeedingTests
    {
        readonly Player p = new Player();

        static void WithData(Action test) => Play.WithFreshData(test);

        /// <summary>The Feeding scene, its level (1 unless given) chosen in the level select; at level 1 seed 2 gives a REGULAR mission, seed 1 a MAGIC one.</summary>
        void Start(int seed, int level = 1)
        {
            Play.Scene(TomatoFeedingScene.Build);
            p.Run("wait 1");
            // The seed is set right before the level click, so the mission chosen on that click is
            // the same on every run.
            UnityEngine.Random.InitState(seed);
            Run($"click Level{level}", "wait 0.5");
        }

        void Run(params string[] commands)
        {
            foreach (var c in commands)
                p.Run(c);
        }

        static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        static string Text(string name) => Player.Find(name).GetComponent<TextMeshProUGUI>().text;

        static string Asked => Find<TomatoFeedingCharacter>().CurrentFoodRequired;

        /// <summary>
        /// Only active foods count, so a food that was eaten or taken away drops out of the list.
        /// </summary>
        static List<Food> Foods => Find<FoodPicker>().foodDatas.Select(d => d.food).Where(f => f.gameObject.activeSelf).ToList();

        /// <summary>
        /// Any food with a mission other than NONE is a wrong one; the asked food has mission NONE.
        /// </summary>
        static string Wrong => Foods.First(f => f.mission != MissionType.NONE).name;

        static string Anim => Find<Spine.Unity.SkeletonAnimation>().AnimationName;

        static bool WindowManagerOpen<T>() where T : Component => VelvaLin.WindowSystem.WindowManager.IsOpen<T>();

        void Feed(string food, float wait) => Run($"drag @{food} @Tomato", $"wait {wait}");

        /// <summary>
        /// (540, 1728) is an empty spot beside the foods; a tap there opens the mission items.
        /// </summary>
        void TapEmpty() => Run("down 540 1728", "up 540 1728", "wait 0.5");

        // job 1: home → Play → Tomato → Feeding opens the level select: locked levels refused; level 1 starts with its 3 foods and the tomato asks for one of them
        [Fact]
        public void Level_select_refuses_locked_levels_and_level_1_starts_with_3_foods_and_a_request()
        {
            WithData(() =>
            {
                Play.Scene(HomeScene.Build);
                Run("click Play", "wait 1", "click Tomato", "wait 1.5", "click Feeding", "wait 3");
                Assert.True(WindowManagerOpen<TomatoFeeding.UI.PopupPreTomatoFeedingMode>());
                Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Enumerable.Range(1, 5).Select(i => Text($"Level{i}/Text")));
                Assert.Null(Player.Find("Level1/Lock"));
                // On fresh data only level 1 is open.
                Assert.NotNull(Player.Find("Level2/Lock"));

                Run("click Level2", "wait 0.5");
                Assert.True(WindowManagerOpen<TomatoFeeding.UI.PopupPreTomatoFeedingMode>());
                // A locked level starts nothing: the popup stays open and no food is shown.
                Assert.Empty(Foods);

                // Seed 2 gives a REGULAR mission, as in Start.
                UnityEngine.Random.InitState(2);
                Run("click Level1", "wait 0.5");
                Assert.False(WindowManagerOpen<TomatoFeeding.UI.PopupPreTomatoFeedingMode>());
                Assert.Null(Player.Find("LoadingAnim"));
                Assert.Equal("Lv.1", Text("TextLevel"));
                Assert.Equal(3, Foods.Count);
                // Exactly one shown food has no mission, and it is the asked one.
                Assert.Equal(Asked, Foods.Single(f => f.mission == MissionType.NONE).name);
                Assert.Equal($"I need {TomatoFoodTable.GetFoodName(Asked)} for dinner!!", Text("SpeechBubble/Text"));
            });
        }

        // job 2: the asked food, dropped on the tomato, is blended and eaten: a point and a dish; a wrong one: disgust and an angry mark;
        // a food dropped elsewhere goes back; a request not fed in time is thrown away: an angry mark too
        [Fact]
        public void Asked_food_gives_a_point_and_a_dish_wrong_food_and_waiting_too_long_an_angry_mark()
        {
            WithData(() =>
            {
                Start(2);
                var wrong = Wrong;
                var slot = Player.Find(wrong).transform.parent;
                // Dropped away from the tomato, the food goes back to its slot and no angry mark
                // is given.
                Run($"drag @{wrong} 540 1728", "wait 0.5");
                Assert.Equal(slot.position, Player.Find(wrong).transform.position);
                Assert.Equal("Angry: 0", Text("TextAngry"));

                var asked = Asked;
                Feed(asked, 0.5f);
                Assert.Equal("Eat", Anim);
                // The 5 s wait lets the blending and eating finish before the point is checked.
                Run("wait 5");
                Assert.Equal("1", Text("TextPoint"));
                Assert.Null(Player.Find(asked));
                Assert.Equal(1, Player.Find("DishPile").transform.childCount);
                // The eaten food leaves 2 of the 3, and the new request is for one of those still
                // shown.
                Assert.Equal(2, Foods.Count);
                Assert.Contains(Asked, Foods.Select(f => f.name));

                Feed(Wrong, 1.2f);
                Assert.Equal("Disgust", Anim);
                Assert.Equal($"Yuck! I need {TomatoFoodTable.GetFoodName(Asked)}!", Text("SpeechBubble/Text"));
                Assert.Equal("Angry: 1", Text("TextAngry"));
                Run("wait 3.5");
                Assert.NotNull(Player.Find("TextAngry/AngryMark"));
                Assert.Equal("1", Text("TextPoint"));
                // A wrong food gives neither a point nor a dish.
                Assert.Equal(1, Player.Find("DishPile").transform.childCount);

                // A fresh start on the same seed, then 20.5 s without feeding so the request
                // expires.
                Start(2);
                Run("wait 20.5");
                // The count began at 0 on this start, so the expired request alone gives the 1.
                Assert.Equal("Angry: 1", Text("TextAngry"));
                Assert.Equal("Disgust", Anim);
                // Nothing is taken away on a timeout: all 3 foods remain.
                Assert.Equal(3, Foods.Count);
            });
        }

        // job 3: two asked foods win level 1: 100 coins, the win popup; the rewarded ad multiplies them (x3); Next, after the interstitial, plays level 2
        // with its 5 foods, and each mission item the player had none of is given back; level 2 is unlocked and saved
        [Fact]
        public void Win_pays_coins_multiplied_by_the_ad_and_next_plays_level_2()
        {
            WithData(() =>
            {
                // This earlier win in another mini game counts toward the interstitial that shows
                // on Next.
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoJigsaw);
                Start(2);
                Feed(Asked, 5.5f);
                Feed(Asked, 6.5f);
                Assert.True(WindowManagerOpen<PopupWinTomatoFeedingMode>());
                Assert.Equal(100m, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal(1, TrackingDI.GetMiniGameNumberWin(MiniGameId.TomatoFeeding));
                // LEVEL_UNLOCKED is 0-based, so 1 means level 2 is open.
                Assert.Equal(1, TomatoFeedingModeDI.LEVEL_UNLOCKED);
                Assert.Equal("Happy", Anim);

                Run("wait 2", "click AdsMulti", "wait 0.5", "click Finish", "wait 0.5");
                // x3 on 100 gives 300 in all, so the ad adds 200.
                Assert.Equal(300m, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal("x3", Text("TextCoinReward"));

                Run("click NoThanks", "wait 0.5", "click Next", "wait 0.5");
                Assert.NotNull(Player.Find("FakeAdsFullScreen"));
                // The level stays at 1 while the interstitial shows; level 2 loads only after it
                // ends.
                Assert.Equal("Lv.1", Text("TextLevel"));
                Run("click Finish", "wait 1");
                Assert.Equal("Lv.2", Text("TextLevel"));
                Assert.Equal(5, Foods.Count);
                Assert.Equal("0", Text("TextPoint"));
                // Each mission item the player had none of was given one.
                Assert.Equal(new long[] { 1, 1, 1 }, new[] { "item_flashlight", "item_scissor", "item_special_food" }.Select(InventoryDI.GetAmount));
                Assert.Equal("1", Text("Bar_item_scissor/Amount"));

                Engine.Quit();
                // Init reloads from disk, so reading 1 here shows that the unlock was saved.
                SaveGame.Init();
                Assert.Equal(1, TomatoFeedingModeDI.LEVEL_UNLOCKED);
            });
        }

        // job 3: two wrong foods lose level 1: the jump scare, the lose popup; Replay (no interstitial yet) plays level 1 again, Home goes home; the loss counts once
        [Fact]
        public void Lose_shows_the_jump_scare_and_lose_popup_replay_plays_the_level_again_and_home_goes_home()
        {
            WithData(() =>
            {
                // Registered so that the scene can be loaded by name on Replay.
                SceneManager.Register(TomatoFeedingScene.Name, TomatoFeedingScene.Build);
                Start(2);
                Feed(Wrong, 4.5f);
                Feed(Wrong, 2f);
                Assert.Equal("JumpScare", Anim);
                // The lose popup waits for the jump scare to end.
                Assert.False(WindowManagerOpen<PopupLoseTomatoFeedingMode>());
                Run("wait 3.5");
                Assert.True(WindowManagerOpen<PopupLoseTomatoFeedingMode>());
                Assert.True(Find<JumpScare>().IsBlack);
                Assert.Equal("Lv.1", Text("LoseLevel"));
                Assert.Equal("0", Text("LosePoint"));

                Run("click Replay", "wait 3");
                Assert.Null(Player.Find("PopupPreTomatoFeedingMode"));
                Assert.Equal("Lv.1", Text("TextLevel"));
                Assert.Equal(3, Foods.Count);
                // The loss is counted once when it happens, and not again on Replay.
                Assert.Equal(1, TrackingDI.GetMiniGameNumberLose(MiniGameId.TomatoFeeding));

                Feed(Wrong, 4.5f);
                Feed(Wrong, 6f);
                Run("click LoseHome", "wait 3");
                Assert.NotNull(Player.Find("Menu"));
                // The second loss brings the count to 2.
                Assert.Equal(2, TrackingDI.GetMiniGameNumberLose(MiniGameId.TomatoFeeding));
            });
        }

        // job 4 (REGULAR): a tap beside the foods opens the mission items; the flashlight spends one and lights the asked food, the special food
        // spends one and takes a wrong food away; with none owned an item opens the shop, whose items show icon and price
        [Fact]
        public void Mission_items_spend_one_and_do_their_effect_and_with_none_owned_open_the_shop()
        {
            WithData(() =>
            {
                // Flashlight 1, scissor 0, special food 2: the popup amounts below follow from
                // these.
                InventoryDI.Add("item_flashlight", 1L);
                InventoryDI.Add("item_special_food", 2L);
                Start(2);
                Assert.Equal("2", Text("Bar_item_special_food/Amount"));

                TapEmpty();
                Assert.True(WindowManagerOpen<MissionItemPopup>());
                Assert.Equal(new[] { "1", "0", "2" }, new[] { "item_flashlight", "item_scissor", "item_special_food" }.Select(id => Text($"MissionItemPopup/Content/{id}/Amount")));
                Run("click item_flashlight", "wait 0.5");
                Assert.False(WindowManagerOpen<MissionItemPopup>());
                Assert.Equal(0, InventoryDI.GetAmount("item_flashlight"));
                Assert.Equal("0", Text("Bar_item_flashlight/Amount"));
                Assert.True(Player.Find(Asked).GetComponent<Food>().IsHovering);
                Assert.NotNull(Player.Find(Asked + "/Hover"));

                TapEmpty();
                Run("click item_special_food", "wait 0.5");
                // 2 - 1 = 1.
                Assert.Equal(1, InventoryDI.GetAmount("item_special_food"));
                // One wrong food is taken away, 3 → 2, and the asked food stays.
                Assert.Equal(2, Foods.Count);
                Assert.Contains(Asked, Foods.Select(f => f.name));

                TapEmpty();
                // With the flashlight now at 0, this click opens the shop.
                Run("click item_flashlight", "wait 0.5");
                Assert.True(WindowManagerOpen<ShopPopup>());
                Assert.Equal("200", Text("Shop_item_flashlight/Price"));
                Assert.Equal("item_flashlight", Player.Find("Shop_item_flashlight/Icon").GetComponent<UnityEngine.UI.Image>().sprite.name);
            });
        }

        // issue 22: with none owned an item opens the shop; Buy is a purchase: unpaid (the stand-in's answer) changes nothing, paid (set by the test) adds one
        [Fact]
        public void Shop_Buy_adds_the_item_only_when_the_purchase_is_paid()
        {
            WithData(() =>
            {
                Start(2);
                // Buy must not spend coins.
                var coins = MoneyDI.GetAmount(MoneyType.Coin);
                TapEmpty();
                Run("click item_flashlight", "wait 0.5", "click Buy_item_flashlight");
                // An unpaid purchase leaves both the coins and the inventory unchanged.
                Assert.Equal((coins, 0L), (MoneyDI.GetAmount(MoneyType.Coin), InventoryDI.GetAmount("item_flashlight")));
                // Marks the item as paid so that the next Buy goes through.
                Billing.BillingClient.SetPaid("item_flashlight");
                Run("click Buy_item_flashlight");
                Assert.Equal("1", Text("Bar_item_flashlight/Amount"));
            });
        }

        // issue 22: winning level 5 (the last), then Next: the Mayday popup's title is its key's text from the text table
        [Fact]
        public void Next_after_the_last_level_shows_the_Mayday_title_as_text()
        {
            WithData(() =>
            {
                // Because the index is 0-based, 4 opens level 5.
                TomatoFeedingModeDI.LEVEL_UNLOCKED = 4;
                Start(2, 5);
                for (int i = 0; i < 5; i++)
                    Feed(Asked, 6.5f);
                Run("wait 2", "click NoThanks", "wait 0.5", "click Next", "wait 1");
                Assert.Equal("Mayday! You fed the tomato through every level!", Text("MaydayTitle"));
            });
        }

        // issue 30: only a tap or drop on the tomato or the blender itself counts: a food dropped below the tomato goes back, a tap below the blender
        // opens the mission items; a tap on the tomato while the fed food is blended does not cut the eating short
        [Fact]
        public void Drops_and_taps_count_on_the_tomato_and_blender_only_and_a_tap_while_blending_leaves_the_eating()
        {
            WithData(() =>
            {
                Start(2);
                // A tap below the blender opens the mission items, not the blender popup;
                // CloseItems shuts them.
                Run("down 924 19", "up 924 19", "wait 0.5");
                Assert.False(WindowManagerOpen<FoodBlenderPopup>());
                Run("click CloseItems", "wait 0.5");

                var wrong = Wrong;
                // (540, 150) is below the tomato: the food goes back and the tomato stays Idle.
                Run($"drag @{wrong} 540 150", "wait 0.5");
                Assert.Equal(Player.Find(wrong).transform.parent.position, Player.Find(wrong).transform.position);
                Assert.Equal("Idle", Anim);

                Feed(Asked, 0.3f);
                // A tap on the tomato 0.3 s into blending must leave the Eat animation running.
                Run("down @Tomato", "up @Tomato", "wait 0.1");
                Assert.Equal("Eat", Anim);
            });
        }

        // job 4 (MAGIC): the blender offers the scissor (not the flashlight); the scissor cuts a wrong food away; a food fed in a MAGIC mission is eaten without the blender
        [Fact]
        public void Magic_mission_blender_offers_the_scissor_which_takes_a_wrong_food_away()
        {
            WithData(() =>
            {
                InventoryDI.Add("item_scissor", 1L);
                // Seed 1 gives a MAGIC mission.
                Start(1);
                Run("down @Blender", "up @Blender", "wait 0.5");
                Assert.True(WindowManagerOpen<FoodBlenderPopup>());
                Assert.Null(Player.Find("FoodBlenderPopup/Content/item_flashlight"));
                Assert.NotNull(Player.Find("FoodBlenderPopup/Content/item_special_food"));
                Run("click item_scissor", "wait 0.5");
                Assert.Equal(0, InventoryDI.GetAmount("item_scissor"));
                Assert.Equal(2, Foods.Count);
                Assert.Contains(Asked, Foods.Select(f => f.name));

                // The point counts after only 0.2 s, because a MAGIC mission eats without the
                // blender.
                Feed(Asked, 0.2f);
                Assert.Equal("1", Text("TextPoint"));
            });
        }
    }
}
