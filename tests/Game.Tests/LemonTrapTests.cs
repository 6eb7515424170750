using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DataSystem;
using DataSystem.Money;
using Host;
using Lemon;
using LemonTrap;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.SaveGameSystem;
using Xunit;
using B = Host.Build;

namespace Game.Tests
{
    public class LemonTrapTests
    {
        readonly Player p = new Player();

        /// <summary>
        /// Seeding Random with 11 makes the trap choice repeat on every run, so the exact trap
        /// kinds in the theory below stay fixed.
        /// </summary>
        static void Fresh(Action test) => Play.WithFreshData(() => { UnityEngine.Random.InitState(11); test(); });

        void Run(params string[] commands)
        {
            foreach (var c in commands)
                p.Run(c);
        }

        static string Text(string name) => Player.Find(name).GetComponent<TextMeshProUGUI>().text;

        static bool Shown(string name) => Player.Find(name) != null;

        static Transform Lemon => Player.Find("Player").transform;

        static TrapBase[] Traps() => UnityEngine.Object.FindObjectsOfType<TrapBase>();

        /// <summary>Loads the scene and waits out the intro until the round starts (its timer shows); a lemon made untouchable (hitbox off) survives.</summary>
        static void Open(bool untouchable = false)
        {
            SceneManager.LoadNow(LemonTrapScene.Name);
            if (untouchable)
                Player.Find("Hitbox").GetComponent<Collider2D>().enabled = false;
            // The intro leaves the Time text empty, so the first non-empty value marks the start
            // of the round.
            while (Text("Time") == "")
                Engine.Step();
        }

        /// <summary>Runs the round until the win popup shows; the seconds it took.</summary>
        static float Survive()
        {
            float start = Time.time;
            // The 25 s cap ends the wait even if no win popup ever shows. The level's time is 20
            // s, so a win comes well inside it.
            while (!Shown("PopupWinLemonClone") && Time.time < start + 25f)
                Engine.Step();
            return Time.time - start;
        }

        static string Screen(Vector3 world)
        {
            var s = Camera.main.WorldToScreenPoint(world);
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", s.x, s.y);
        }

        /// <summary>Drags the lemon onto the traps until it has no health left.</summary>
        void Lose()
        {
            // The loop stops at the die effect or after 200 tries. Until a trap exists it only
            // waits.
            for (int i = 0; i < 200 && !Shown("Player/DieEffect"); i++)
            {
                var trap = Traps().FirstOrDefault();
                // The drag takes the lemon from where it is to the trap's screen point over 0.2 s.
                Run(trap == null ? "wait 0.3" : "drag @Player " + Screen(trap.transform.position) + " 0.2", "wait 0.3");
            }
        }

        // job 1: home → Play → Lemon → Trap; the intro, then the timer counts down from the level's time while traps come one after another, warning first
        [Fact]
        public void Opens_from_home_then_the_timer_runs_and_traps_come_warning_first()
        {
            Fresh(() =>
            {
                Play.Scene(HomeScene.Build);
                Run("click Play", "wait 1", "click Lemon", "wait 1.5", "click Trap", "wait 2.5");
                Assert.Equal(LemonTrapScene.Name, SceneManager.GetActiveScene().name);
                Assert.True(Shown("Introduce") && Shown("Tutorial"));
                while (Text("Time") == "")
                    Engine.Step();
                Assert.False(Shown("Introduce"));
                Assert.Equal("20", Text("Time"));
                Assert.Empty(Traps());
                while (Traps().Length == 0)
                    Engine.Step();
                var trap = Traps()[0].transform;
                Assert.True(trap.Find("Warning").gameObject.activeSelf);
                Assert.False(trap.Find("Body").gameObject.activeSelf);
                Run("wait 1.5");
                Assert.True(trap.Find("Body").gameObject.activeSelf);
                Assert.False(trap.Find("Warning").gameObject.activeSelf);
                // The timer counts down from 20, so it reads 18 once the first trap has come and
                // its 1.5 s warning has passed.
                Assert.Equal("18", Text("Time"));
                Assert.InRange(Traps().Length, 1, 2);
            });
        }

        // job 1: the level picks the table row (levels 1–5: row 1, 9 and up: row 3), whose weights choose the traps
        [Theory]
        [InlineData(1, "TrapKnife1Item,Trap_meteorite_itemItem")]
        [InlineData(9, "TrapFireItem,TrapKnife1Item,TrapLaserItem,TrapRawItem,Trap_meteorite_itemItem")]
        public void The_level_picks_the_row_whose_weights_choose_the_traps(int level, string kinds)
        {
            Fresh(() =>
            {
                // UpWaveData runs level − 1 times. Level 9 takes 8 calls and starts on row 3.
                for (int i = 1; i < level; i++)
                    LemonTrapDI.UpWaveData();
                Open(untouchable: true);
                // Ordinal order puts '_' after the capital letters, so Trap_meteorite_itemItem
                // sorts last, as the expected strings list it.
                var seen = new System.Collections.Generic.SortedSet<string>(StringComparer.Ordinal);
                // Every name seen in 1080 steps counts, so a kind that comes only once still
                // shows.
                for (int frame = 0; frame < 60 * 18; frame++)
                {
                    foreach (var trap in Traps())
                        seen.Add(trap.name);
                    Engine.Step();
                }
                Assert.Equal(kinds, string.Join(",", seen));
            });
        }

        // job 2: dragging moves the lemon within its range; each trap that reaches it costs health; at zero it dies, the lose popup opens
        [Fact]
        public void Dragging_moves_the_lemon_in_its_range_traps_cost_health_and_at_zero_it_dies()
        {
            Fresh(() =>
            {
                Open();
                // A drag past the range stops the lemon at its edge (2.3, 3.5), and 540 960 brings
                // it back to the world origin.
                Run("drag @Player 1080 1920 0.3", "wait 0.3");
                Assert.Equal(2.3f, Lemon.position.x, 2);
                Assert.Equal(3.5f, Lemon.position.y, 2);
                Assert.False(Shown("Tutorial"));
                Run("drag @Player 540 960 0.3", "wait 0.3");
                Assert.Equal(0f, Lemon.position.x, 2);
                Assert.Equal(0f, Lemon.position.y, 2);

                // This stops at the first hit, which turns AngryCount from "0/3". The 100 tries
                // cap the wait.
                for (int i = 0; i < 100 && Text("AngryCount") == "0/3"; i++)
                {
                    var trap = Traps().FirstOrDefault();
                    Run(trap == null ? "wait 0.1" : "drag @Player " + Screen(trap.transform.position) + " 0.2", "wait 0.1");
                }
                // One hit leaves 2 health, and the lose popup doesn't open yet.
                Assert.Equal(2f, Player.Find("Health").GetComponent<Slider>().value);
                Assert.True(Shown("Player/HitEffect"));
                Assert.False(Shown("PopupLoseLemonClone"));
                Lose();
                Assert.Equal("3/3", Text("AngryCount"));
                Assert.True(Shown("Player/DieEffect") && Shown("Player/DieEffect1"));
                Assert.False(Shown("Player/Body"));
                // The lose popup opens after the die effects, within 0.5 s, not at once.
                Run("wait 0.5");
                Assert.True(Shown("PopupLoseLemonClone"));
                Assert.Equal(1, TrackingDI.GetMiniGameNumberLose(MiniGameId.LemonTrap));
                Run("wait 3");
                // A loss keeps the wave at 1.
                Assert.Equal(1, LemonTrapDI.GetCurrentWave());
            });
        }

        // issue 32: a laser whose live time is longer than its warning time lives its whole live time
        [Fact]
        public void A_laser_lives_its_whole_live_time()
        {
            Fresh(() =>
            {
                for (int i = 1; i < 9; i++)
                    LemonTrapDI.UpWaveData();
                Open(untouchable: true);
                TrapLaser laser;
                while ((laser = Traps().OfType<TrapLaser>().FirstOrDefault()) == null)
                    Engine.Step();
                // This sets the laser's private live time to 3 s, past its warning. It must still
                // exist at 3.5 s and be gone by 4.5 s.
                B.Set(laser, "timeLive", 3f);
                Run("wait 3.5");
                // A destroyed Unity object compares equal to null, so == null tests destruction
                // here.
                Assert.False(laser == null);
                Run("wait 1");
                Assert.True(laser == null);
            });
        }

        // job 3: surviving the level's time wins: the win popup, its coins in the wallet, and the level goes up (kept across a restart)
        [Fact]
        public void Surviving_the_time_wins_coins_and_the_next_level()
        {
            Fresh(() =>
            {
                decimal coins = MoneyDI.GetAmount(MoneyType.Coin);
                Open(untouchable: true);
                // 20.9–21.5 s is the level's 20 s plus the time until the win popup shows.
                Assert.InRange(Survive(), 20.9f, 21.5f);
                Run("wait 0.1");
                // After 0.1 s the win's 100 coins are in the wallet.
                Assert.Equal(coins + 100, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal(1, TrackingDI.GetMiniGameNumberWin(MiniGameId.LemonTrap));
                Run("wait 4");
                Assert.Equal(HomeScene.Name, SceneManager.GetActiveScene().name);
                // Quitting and running Init again reloads from the same folder, so wave 2 shows
                // that the level-up was saved.
                Engine.Quit();
                SaveGame.Init();
                Assert.Equal(2, LemonTrapDI.GetCurrentWave());
            });
        }

        // job 4: Help destroys the trap nearest the lemon, the other stays
        [Fact]
        public void Help_destroys_the_trap_nearest_the_lemon()
        {
            Fresh(() =>
            {
                Open(untouchable: true);
                while (Traps().Length < 2)
                    Engine.Step();
                // The traps are ordered by distance before the click, since Help removes the
                // nearest one.
                var traps = Traps().OrderBy(t => Vector2.Distance(t.transform.position, Lemon.position)).ToArray();
                Run("click Help");
                Assert.True(traps[0] == null);
                Assert.False(traps[1] == null);
            });
        }

        // job 5: after a win or a loss the interstitial shows when enough mini-games were won, then the game goes home
        [Theory]
        [InlineData(true, 1, true)]
        [InlineData(false, 2, true)]
        [InlineData(false, 0, false)]
        public void After_the_round_the_interstitial_shows_when_its_conditions_hold_then_home(bool win, int wonBefore, bool ad)
        {
            Fresh(() =>
            {
                // Wins in another mini-game count towards the interstitial. One earlier win plus
                // this win shows it, a loss after 2 wins shows it, and a loss after none doesn't.
                for (int i = 0; i < wonBefore; i++)
                    TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoCrazy);
                Open(untouchable: win);
                if (win)
                    Survive();
                else
                    Lose();
                Run("wait 0.5");
                Assert.Equal(ad, AdsManager.Interstitial.IsShowing);
                // The interstitial has to be finished before the game goes home.
                if (ad)
                    Run("click Finish");
                Run("wait 4");
                Assert.Equal(HomeScene.Name, SceneManager.GetActiveScene().name);
            });
        }
    }
}
