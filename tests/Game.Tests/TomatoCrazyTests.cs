using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DataSystem;
using VelvaLin.AdsSystem;
using DataSystem.Money;
using Host;
using TMPro;
using TomatoCrazy;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelvaLin.SaveGameSystem;
using Xunit;

namespace Game.Tests
{
    public class TomatoCrazyTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own Player.
        /// </summary>
        readonly Player p = new Player();

        static void WithData(Action test) => Play.WithFreshData(test);

        /// <summary>The Crazy scene (ads loaded), its round started by the lobby's Play.</summary>
        void Start()
        {
            Play.Scene(TomatoCrazyScene.Build);
            // The 2.5 s wait lets the scene and its ads load before Play is pressed.
            Run("wait 2.5", "click Play", "wait 0.2");
        }

        void Run(params string[] commands)
        {
            foreach (var c in commands)
                p.Run(c);
        }

        /// <summary>Pulls the slingshot from its barrel (screen 540, 360) back to the point and lets go.</summary>
        void Pull(int x, int y) => p.Run($"drag 540 360 {x} {y} 0.3");

        /// <summary>A rewarded ad by the button, ended by the choice (the click after an ad was used asks for a new one first).</summary>
        void Ad(string button, string choice)
        {
            p.Run("click " + button);
            // When no full-screen ad appears, the first click only asked for one; 2.1 s lets it
            // load before the second click.
            if (Player.Find("FakeAdsFullScreen") == null)
                Run("wait 2.1", "click " + button);
            p.Run("click " + choice);
        }

        static string Text(string name) => Player.Find(name).GetComponent<TextMeshProUGUI>().text;

        /// <summary>
        /// The timer text is mm:ss, so "00:29" gives 29.
        /// </summary>
        static int Seconds(string name) => (int)TimeSpan.ParseExact(Text(name), @"mm\:ss", null).TotalSeconds;

        static float HpFill => Player.Find("HpBar").GetComponent<Image>().fillAmount;

        // job 1: home → Play → Tomato → Crazy loads the scene; the lobby's Play spawns the boss with a full HP bar (level 1: 3 HP), the timer and 10 bullets show
        [Fact]
        public void Play_from_home_starts_a_round_with_the_boss_at_full_hp_the_timer_and_the_bullets()
        {
            WithData(() =>
            {
                Play.Scene(HomeScene.Build);
                Run("click Play", "wait 1", "click Tomato", "wait 1.5", "click Crazy", "wait 3");
                Assert.Equal(TomatoCrazyScene.Name, SceneManager.GetActiveScene().name);
                Assert.Null(Player.Find("PlayingUI"));
                Assert.NotNull(Player.Find("Tomato"));

                Run("click Play", "wait 0.1");
                Assert.Null(Player.Find("LobbyUI"));
                Assert.Null(Player.Find("Tomato"));
                Assert.NotNull(Player.Find("Gun"));
                Assert.Single(TomatoCrazyThreatGenerator.ActiveThreats);
                Assert.Equal(new Vector3(0, 4, 0), Player.Find("Boss(Clone)").transform.position);
                Assert.Equal(1f, HpFill);
                Assert.Equal("00:29", Text("TextTimer"));
                Assert.Equal("10", Text("TextBullet"));
            });
        }

        // job 2: the bullet flies opposite to the pull; a hit takes its damage off the boss's HP bar; a bounce off a wall plays the wall's hit;
        // each shot costs a bullet; a pull forward does not fire
        [Fact]
        public void Pulling_back_fires_a_bullet_that_bounces_off_walls_and_lowers_the_boss_hp()
        {
            WithData(() =>
            {
                Start();
                // Neither the bullet count nor a Bullet object may change after this pull.
                Pull(540, 700);
                Assert.Equal("10", Text("TextBullet"));
                Assert.Null(Player.Find("Bullet(Clone)"));

                // The bullet flies opposite to the pull, so the checks below expect it higher and
                // to the right of where it was released.
                Pull(530, 250);
                var bullet = Player.Find("Bullet(Clone)").transform;
                var released = bullet.position;
                p.Run("wait 0.3");
                Assert.True(bullet.position.y > released.y + 1f && bullet.position.x > released.x);
                Assert.Equal("9", Text("TextBullet"));
                p.Run("wait 2.5");
                // The level-1 boss has 3 HP, so one hit leaves 2/3 of the bar.
                Assert.Equal(2f / 3f, HpFill, 3);

                // A pull further left aims the shot far enough right to hit WallRight on its way.
                Pull(440, 250);
                p.Run("wait 1.2");
                Assert.True(Player.Find("WallRight").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hit"));
                Assert.False(Player.Find("WallLeft").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hit"));
                p.Run("wait 2.5");
                // The bounced shot still reaches the boss: 1/3 of the bar is left.
                Assert.Equal(1f / 3f, HpFill, 3);
                Assert.Equal("8", Text("TextBullet"));
            });
        }

        // job 3: the boss at 0 HP wins: the win popup shows 10 coins, the bullets and seconds left, the coins go to the wallet, the graph is back in the lobby; Next plays the next level (its row: 12 bullets, a boss of 5 HP, so one hit leaves 0.8 of the HP bar)
        [Fact]
        public void Boss_at_zero_hp_wins_coins_into_the_wallet_and_goes_back_to_the_lobby()
        {
            WithData(() =>
            {
                Start();
                // Three hits for a 3 HP boss. The 0.3 s before each pull lets the previous drag
                // finish.
                for (int i = 0; i < 3; i++)
                    Run("wait 0.3", "drag 540 360 530 250 0.3");
                p.Run("wait 6");
                Assert.True(Player.Find("PopupWinTomatoCrazyMode").GetComponent<TomatoCrazy.UI.PopupWinTomatoCrazyMode>().Window.IsOpened);
                // 10 - 3 = 7 bullets left.
                Assert.Equal(("+10", "7"), (Text("TextWinCoin"), Text("TextWinBullet")));
                // Seconds left depend on frame timing, so only a range is checked: about 30 minus
                // roughly 8 s of play.
                Assert.InRange(Seconds("TextWinTime"), 20, 26);
                Assert.Equal(10m, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal(1, TrackingDI.GetMiniGameNumberWin(MiniGameId.TomatoCrazy));
                Assert.NotNull(Player.Find("LobbyUI"));
                Assert.Empty(TomatoCrazyThreatGenerator.ActiveThreats);

                Run("click Next", "wait 0.5");
                Assert.Null(Player.Find("PopupWinTomatoCrazyMode"));
                Assert.Single(TomatoCrazyThreatGenerator.ActiveThreats);
                Assert.Equal((1f, "12"), (HpFill, Text("TextBullet")));
                Run("wait 0.3", "drag 540 360 530 250 0.3", "wait 2.5");
                // The level-2 boss has 5 HP, so one hit leaves 4/5 = 0.8.
                Assert.Equal(0.8f, HpFill, 3);
            });
        }

        // job 3: the time out loses: the jump-scare, the interstitial only once its wins condition holds (skipped here), the lose popup, back to the lobby
        [Fact]
        public void Time_out_loses_with_the_jump_scare_the_interstitial_when_due_and_the_lose_popup()
        {
            WithData(() =>
            {
                Start();
                p.Run("wait 30");
                Assert.NotNull(Player.Find("JumpScare"));
                Assert.Null(Player.Find("Gun"));
                p.Run("wait 3");
                // No interstitial appears, because its wins condition is not met yet.
                Assert.Null(Player.Find("FakeAdsFullScreen"));
                Assert.Equal("+0", Text("TextLoseCoin"));
                Assert.NotNull(Player.Find("LobbyUI"));
                Assert.Equal(0m, MoneyDI.GetAmount(MoneyType.Coin));

                Run("click Replay", "wait 0.5");
                Assert.Null(Player.Find("PopupLoseTomatoCrazyMode"));
                Assert.Single(TomatoCrazyThreatGenerator.ActiveThreats);
                // Two wins across mini games meet the minimum of 2 set below, so the next loss
                // shows the interstitial.
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoCrazy);
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoJigsaw);
                PlayerPrefs.SetInt(AdsConstants.KEY_ADS_MIN_WIN_MINI_GAME, 2);
                // 31 s covers the 30 s round plus the time until the ad shows.
                p.Run("wait 31");
                Assert.Equal("Interstitial Ad", Player.Find("FakeAdsFullScreen/Title").GetComponent<Text>().text);
                // The lose popup waits until the interstitial is skipped.
                Assert.Null(Player.Find("PopupLoseTomatoCrazyMode"));
                Run("click Skip", "wait 2");
                Assert.Null(Player.Find("JumpScare"));
                Assert.NotNull(Player.Find("PopupLoseTomatoCrazyMode"));
            });
        }

        // job 4: the rewarded ad adds 10 bullets or 10 seconds when finished (its button then hides), nothing when skipped
        [Fact]
        public void Rewarded_ad_adds_bullets_and_time_only_when_finished()
        {
            WithData(() =>
            {
                Start();
                // Skipping gives nothing and leaves the button in place.
                Ad("AddBullet", "Skip");
                Assert.Equal("10", Text("TextBullet"));
                Assert.NotNull(Player.Find("AddBullet"));
                Ad("AddBullet", "Finish");
                p.Run("wait 0.1");
                Assert.Equal("20", Text("TextBullet"));
                Assert.Null(Player.Find("AddBullet"));

                int before = Seconds("TextTimer");
                Ad("AddTime", "Skip");
                p.Run("wait 0.1");
                // Skipping adds nothing. The timer only runs down during the ad, by up to 3 s.
                Assert.InRange(Seconds("TextTimer"), before - 3, before);
                Assert.NotNull(Player.Find("AddTime"));
                // This is the same as Ad, except the timer is read once the ad shows and before
                // Finish, so time spent before the ad is not counted.
                p.Run("click AddTime");
                if (Player.Find("FakeAdsFullScreen") == null)
                    Run("wait 2.1", "click AddTime");
                before = Seconds("TextTimer");
                Run("click Finish", "wait 0.1");
                // Plus 10 s, less up to 1 s lost to whole-second display.
                Assert.InRange(Seconds("TextTimer"), before + 9, before + 10);
                Assert.Null(Player.Find("AddTime"));
            });
        }
    }
}
