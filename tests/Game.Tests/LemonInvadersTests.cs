/*
 * Plays the Lemon Invaders scene through its input and world objects: waves and their enemies,
 * aiming and throwing knives, boss health, the win and lose popups, and the helper buttons with
 * their charges and ads. Fresh registers the scene and seeds Unity's random so the spawns repeat
 * from run to run. Open sets the highest wave won, loads the scene and steps until the wave label
 * is filled. Hit moves an enemy above the launcher and throws a knife at it. WinWave repeats Hit
 * until the win popup shows. Screen turns world points into screen coordinates for drag commands.
 */
using System;
using System.Globalization;
using System.Linq;
using DataSystem;
using DataSystem.Money;
using Host;
using Lemon;
using LemonInvaders;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.SaveGameSystem;
using Xunit;

namespace Game.Tests
{
    public class LemonInvadersTests
    {
        readonly Player p = new Player();

        static void Fresh(Action test) => Play.WithFreshData(() =>
        {
            SceneManager.Register(LemonInvadersScene.Name, LemonInvadersScene.Build);
            // The fixed seed 5 gives the same enemy sequence every run, which the enemy counts and
            // boss order below depend on.
            UnityEngine.Random.InitState(5);
            // Cleared so that a manager left over from an earlier test's scene is not the one the
            // new scene's code finds.
            LemonManager.instance = null;
            test();
        });

        void Run(params string[] commands)
        {
            foreach (var c in commands)
                p.Run(c);
        }

        static string Text(string name) => Player.Find(name).GetComponent<TextMeshProUGUI>().text;

        static bool Shown(string name) => Player.Find(name) != null;

        static EnemyBase[] Enemies() => UnityEngine.Object.FindObjectsOfType<EnemyBase>();

        static KnifeBullet Knife() => UnityEngine.Object.FindObjectOfType<KnifeBullet>();

        static string Screen(float x, float y)
        {
            var s = Camera.main.WorldToScreenPoint(new Vector3(x, y));
            // Invariant culture keeps '.' as the decimal mark, so the space-separated command
            // reads the same on any locale.
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", s.x, s.y);
        }

        /// <summary>Loads the scene (after winning the given waves) and waits out the intro until the wave shows.</summary>
        static void Open(int wavesWon = 0)
        {
            // Set before loading; with two waves won, the scene shows "Wave 3".
            PlayerPrefsData.invaderHighestWave = wavesWon;
            SceneManager.LoadNow(LemonInvadersScene.Name);
            // The wave label stays empty while the intro plays, so stepping until it fills waits
            // out the intro.
            while (Text("Wave") == "")
                Engine.Step();
        }

        /// <summary>Puts the enemy right above the launcher and throws a knife straight up at it.</summary>
        void Hit(EnemyBase enemy)
        {
            // (0, 5) is straight above the launcher, where a throw released on the launcher itself
            // goes.
            enemy.transform.position = new Vector3(0, 5f);
            // 0.4 s is the time the tests allow for the knife to reach an enemy at that height.
            Run("down @Launcher", "up @Launcher", "wait 0.4");
        }

        /// <summary>Hits every enemy of the wave as it comes until the win popup opens.</summary>
        void WinWave()
        {
            // Capped at 60 rounds, so a wave that never ends fails the assertions instead of
            // looping forever.
            for (int i = 0; i < 60 && !Shown("PopupWinLemonClone"); i++)
            {
                var enemy = Enemies().FirstOrDefault();
                // Between spawns no enemy exists, so half a second passes before trying again.
                if (enemy == null)
                    Run("wait 0.5");
                else
                    Hit(enemy);
            }
        }

        // job 1: home → Play → Lemon → Invaders; the wave's row sets its enemies (wave 1: two or three of level 1), who walk at the player
        [Fact]
        public void A_wave_brings_its_row_enemies_walking_at_the_player()
        {
            Fresh(() =>
            {
                Play.Scene(HomeScene.Build);
                Run("click Play", "wait 1", "click Lemon", "wait 1.5", "click Invaders", "wait 2.5");
                Assert.Equal(LemonInvadersScene.Name, SceneManager.GetActiveScene().name);
                while (Text("Wave") == "")
                    Engine.Step();
                Assert.Equal("Wave 1", Text("Wave"));
                // Wave 1 starts with six knives.
                Assert.Equal("6", Text("KnifeCount"));
                var first = Enemies().Single();
                Assert.True(first.transform.Find("Level1").gameObject.activeSelf);
                var start = first.transform.position;
                Run("wait 1");
                // The first enemy walks 6 units in one second, downward toward the player.
                Assert.Equal(6f, Vector3.Distance(start, first.transform.position), 1);
                Assert.True(first.transform.position.y < start.y);
                Run("wait 5");
                Assert.InRange(Enemies().Length, 2, 3);
                Assert.All(Enemies(), e => Assert.Equal(InvadersEnemyLevel.Level1, e.CurrentLevel));
            });
        }

        // job 1: a row with a boss (wave 3: 4 enemies + boss) sends it halfway, third of five, with its health bar full
        [Fact]
        public void The_boss_comes_halfway_with_its_health_bar()
        {
            Fresh(() =>
            {
                Open(wavesWon: 2);
                Assert.Equal("Wave 3", Text("Wave"));
                while (Enemies().Length < 2)
                    Engine.Step();
                // Neither the boss nor its EnemyText shows with the first two arrivals.
                Assert.False(Shown("EnemyText"));
                Assert.Empty(Enemies().OfType<LemonBoss>());
                while (Enemies().Length < 3)
                    Engine.Step();
                var boss = Enemies().OfType<LemonBoss>().Single();
                // The third enemy to arrive is the boss, out of the five counted at the end.
                Assert.Equal(3, Enemies().Length);
                var health = boss.transform.Find("BossHealth").GetComponent<Slider>();
                Assert.True(health.gameObject.activeSelf);
                Assert.Equal(10f, health.maxValue);
                Assert.Equal(10f, health.value);
                Assert.True(Shown("EnemyText"));
                Hit(boss);
                // One knife takes the boss from 10 to 9.
                Assert.Equal(9f, health.value);
                Run("wait 6");
                Assert.Equal(5, Enemies().Length);
            });
        }

        // job 2: dragging aims (the guide line shows up to the wall), letting go throws; a hit takes a level off, the last hit kills; a wall bounces it
        [Fact]
        public void Dragging_aims_releasing_throws_knives_damage_enemies_and_bounce_off_walls()
        {
            Fresh(() =>
            {
                Open(wavesWon: 1);
                // Dragging from the launcher to world (8, -26) aims; every guide dot lies between
                // x = 0 and the wall near x = 20.5.
                Run("down @Launcher", "move " + Screen(8f, -26f));
                var dots = Player.Find("GuideLine").GetComponentsInChildren<Guide>();
                Assert.NotEmpty(dots);
                Assert.All(dots, d => Assert.True(d.transform.position.x <= 20.5f && d.transform.position.x > 0));
                Run("up " + Screen(8f, -26f));
                // Releasing removes the guide dots and spawns the knife.
                Assert.Empty(Player.Find("GuideLine").GetComponentsInChildren<Guide>());
                var knife = Knife();
                Assert.NotNull(knife);
                var before = knife.transform.position;
                Run("wait 0.05");
                var flying = knife.transform.position - before;
                Assert.True(flying.x > 0 && flying.y > 0);
                before = knife.transform.position;
                Run("wait 0.3");
                // After the wall bounce, the knife moves left while still climbing.
                Assert.True(knife.transform.position.x < before.x && knife.transform.position.y > before.y);
                // Wave 2 starts with ten knives, and the count has not dropped while the knife is
                // in flight.
                Assert.Equal("10", Text("KnifeCount"));
                Run("wait 2");
                Assert.True(knife == null);
                // The count drops to 9 only once the knife is destroyed.
                Assert.Equal("9", Text("KnifeCount"));
                var enemy = Enemies().FirstOrDefault(e => e.CurrentLevel == InvadersEnemyLevel.Level2);
                while (enemy == null)
                {
                    Engine.Step();
                    enemy = Enemies().FirstOrDefault(e => e.CurrentLevel == InvadersEnemyLevel.Level2);
                }
                int alive = Enemies().Length;
                Hit(enemy);
                // A hit takes a level-2 enemy down to level 1 and swaps the visible level object.
                Assert.Equal(InvadersEnemyLevel.Level1, enemy.CurrentLevel);
                Assert.True(enemy.transform.Find("Level1").gameObject.activeSelf);
                Assert.False(enemy.transform.Find("Level2").gameObject.activeSelf);
                Hit(enemy);
                Assert.False(enemy.gameObject.activeInHierarchy);
                Assert.Equal(alive - 1, Enemies().Length);
                // 10 - 3 = 7: one knife for the bounce throw and one for each of the two hits.
                Assert.Equal("7", Text("KnifeCount"));
            });
        }

        // issue 32: the knife points where it flies, shows its hit effect where it ends (a wall once out of bounces, an enemy), and is spent once on two enemies at once
        [Fact]
        public void A_knife_points_its_way_shows_its_hit_and_is_spent_once()
        {
            Fresh(() =>
            {
                Open();
                // The enemy is moved to y = 30, out of the knife's path, so the knife ends on a
                // wall.
                Enemies().Single().transform.position = new Vector3(0, 30f);
                Run("down @Launcher", "move " + Screen(8f, -26f), "up " + Screen(8f, -26f));
                var knife = Knife();
                // The knife's up axis matches the normalized (8, 10) direction to one decimal.
                Assert.Equal(0f, Vector3.Distance(knife.transform.up, new Vector3(8f, 10f).normalized), 1);
                while (knife != null)
                    Engine.Step();
                Assert.True(Shown("KnifeHit(Clone)"));
                // One knife is spent: 6 becomes 5.
                Assert.Equal("5", Text("KnifeCount"));
                while (Enemies().Length < 2)
                    Engine.Step();
                var two = Enemies();
                // The second enemy is placed at the spot where Hit will put the first, so one
                // knife meets both.
                two[1].transform.position = new Vector3(0, 5f);
                Hit(two[0]);
                Assert.True(Shown("KnifeHit(Clone)"));
                Assert.Equal("4", Text("KnifeCount"));
                // Only one of the two enemies dies, and only one knife is spent (count 4).
                Assert.Single(two, e => e.gameObject.activeInHierarchy);
            });
        }

        // issue 32: an enemy under a parent away from the origin stops once it reaches its target
        [Fact]
        public void An_enemy_under_a_moved_parent_stops_at_its_target()
        {
            Fresh(() =>
            {
                Open();
                var enemy = Enemies().Single();
                var parent = new GameObject("Offset").transform;
                // The parent sits at y = 10, so the enemy's local and world positions differ.
                parent.position = new Vector3(0, 10f);
                enemy.transform.SetParent(parent, true);
                var target = new GameObject("Target").transform;
                target.position = new Vector3(enemy.transform.position.x, 20f);
                enemy.MoveToWard.TargetPositon = target;
                Run("wait 4");
                // The enemy stops at exactly world y = 20, without overshooting, and its state
                // returns to NONE.
                Assert.Equal(20f, enemy.transform.position.y);
                Assert.Equal(LemonState.NONE, enemy.LemonState);
            });
        }

        // job 3: no enemy left wins: the highest wave goes up (kept across a restart), Next plays the next wave; the last wave stays the last
        [Fact]
        public void Clearing_the_wave_wins_and_the_next_wave_starts()
        {
            Fresh(() =>
            {
                Open();
                WinWave();
                Assert.True(Shown("PopupWinLemonClone"));
                // Winning wave 1 raises the highest wave to 1.
                Assert.Equal(1, PlayerPrefsData.invaderHighestWave);
                Assert.Equal(1, TrackingDI.GetMiniGameNumberWin(MiniGameId.LemonInvaders));
                Engine.Quit();
                // Quitting and initialising the save again checks that the highest wave was
                // written to the save.
                SaveGame.Init();
                Assert.Equal(1, PlayerPrefsData.invaderHighestWave);
                Run("wait 1", "click NoThanks", "wait 0.5", "click Next", "wait 5");
                while (Text("Wave") == "")
                    Engine.Step();
                Assert.Equal("Wave 2", Text("Wave"));

                Open(wavesWon: 3);
                // With three waves won, the label still reads "Wave 3", so wave 3 is the last.
                Assert.Equal("Wave 3", Text("Wave"));
            });
        }

        // issue 21: the boss's last hit wins the wave at once (win popup, its coins), with other enemies of the wave still alive
        [Fact]
        public void The_boss_last_hit_wins_the_wave_at_once()
        {
            Fresh(() =>
            {
                Open(wavesWon: 2);
                decimal coins = MoneyDI.GetAmount(MoneyType.Coin);
                while (!Enemies().OfType<LemonBoss>().Any())
                    Engine.Step();
                var boss = Enemies().OfType<LemonBoss>().Single();
                // With 10 health, nine hits leave the boss at 1, so the win has not happened yet.
                for (int i = 0; i < 9; i++)
                    Hit(boss);
                Assert.False(Shown("PopupWinLemonClone"));
                Assert.True(Enemies().Length > 1);
                Hit(boss);
                // The tenth hit wins at once, even with more than one enemy still alive.
                Assert.True(Shown("PopupWinLemonClone"));
                Assert.Equal(coins + 100, MoneyDI.GetAmount(MoneyType.Coin));
                // The highest wave becomes 3, and the win popup stays up ten seconds later.
                Assert.Equal(3, PlayerPrefsData.invaderHighestWave);
                Run("wait 10");
                Assert.True(Shown("PopupWinLemonClone"));
                Assert.False(Shown("Stones/Stone"));
            });
        }

        // job 3: an enemy reaching the player loses; continue restarts the wave once the interstitial is closed
        [Fact]
        public void An_enemy_reaching_the_player_loses_and_continue_restarts_after_the_interstitial()
        {
            Fresh(() =>
            {
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoCrazy);
                // Two wins are recorded for TomatoCrazy before the scene loads; the Replay below
                // is then expected to show an interstitial.
                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoCrazy);
                Open();
                // Placing the only enemy at y = -25 has it reach the player within a second.
                Enemies().Single().transform.position = new Vector3(0, -25f);
                Run("wait 1");
                Assert.True(Shown("PopupLoseLemonClone"));
                Assert.True(Shown("Player/DieEffect"));
                Assert.False(Shown("Player/Body"));
                Run("wait 3");
                // The enemies are cleared within three seconds of losing.
                Assert.Empty(Enemies());
                Run("click NoThanks", "click Replay", "wait 0.5");
                Assert.True(AdsManager.Interstitial.IsShowing);
                Assert.Empty(Enemies());
                // While the interstitial shows, the wave has not restarted: no enemies and no
                // hitbox.
                Assert.False(Shown("Hitbox"));
                Run("click Finish", "wait 0.1");
                Assert.True(Shown("Player/Body"));
                Assert.False(Shown("Player/DieEffect"));
                Assert.Single(Enemies());
                // Closing the ad restarts the wave with one enemy and six knives.
                Assert.Equal("6", Text("KnifeCount"));
                Enemies().Single().transform.position = new Vector3(0, -25f);
                Run("wait 1");
                Assert.True(Shown("PopupLoseLemonClone"));
            });
        }

        // job 4: slow halves the enemies' speed for a quarter of the play time; at zero charges the rewarded ad refills them (not when skipped)
        [Fact]
        public void Slow_spends_a_charge_halves_the_speed_for_its_time_and_the_ad_refills_it()
        {
            Fresh(() =>
            {
                Open();
                var enemy = Enemies().Single();
                Assert.Equal("2", Text("SlowCount"));
                Run("click Slow");
                Assert.Equal("1", Text("SlowCount"));
                var start = enemy.transform.position;
                Run("wait 1");
                // Under slow, the enemy covers 3 units in a second instead of 6.
                Assert.Equal(3f, Vector3.Distance(start, enemy.transform.position), 1);
                Run("click Slow", "wait 4");
                // Clicking Slow while it is active spends no charge; after 5 s in all, the effect
                // has ended.
                Assert.Equal("1", Text("SlowCount"));
                start = enemy.transform.position;
                Run("wait 1");
                Assert.Equal(6f, Vector3.Distance(start, enemy.transform.position), 1);
                Run("click Slow", "wait 5.1", "click Slow");
                // Once the earlier slow has ended (5.1 s), another click spends the last charge.
                Assert.Equal("0", Text("SlowCount"));
                Run("click Slow", "click Skip", "wait 0.1");
                // At zero charges, Slow opens the rewarded ad; skipping it leaves the count at 0.
                Assert.Equal("0", Text("SlowCount"));
                Run("click Slow", "wait 2.5", "click Slow", "click Finish", "wait 0.1");
                // Finishing the ad refills the charges to 2.
                Assert.Equal("2", Text("SlowCount"));
            });
        }

        // job 4: add knife brings two knives to the launcher, upgrade doubles the damage for its time; they spend the one upgrade count, refilled by the ad at zero
        [Fact]
        public void Add_knife_and_upgrade_spend_charges_and_do_their_effect_for_their_time()
        {
            Fresh(() =>
            {
                Open(wavesWon: 2);
                Assert.Equal("24", Text("KnifeCount"));
                // Wave 3 starts with 24 knives and 6 upgrade charges.
                Assert.Equal("6", Text("UpgradeCount"));
                Run("click AddKnife", "wait 0.5");
                // Add knife brings two knives and spends one upgrade charge: 24 + 2 = 26, and 6 -
                // 1 = 5.
                Assert.Equal("26", Text("KnifeCount"));
                Assert.Equal("5", Text("UpgradeCount"));
                Run("click Upgrade");
                Assert.Equal("4", Text("UpgradeCount"));
                for (int i = 0; i < 300 && !Enemies().OfType<LemonBoss>().Any(); i++)
                    Engine.Step();
                var boss = Enemies().OfType<LemonBoss>().Single();
                var health = boss.transform.Find("BossHealth").GetComponent<Slider>();
                Hit(boss);
                // Under the upgrade, one hit takes 2 health off the boss (10 to 8).
                Assert.Equal(8f, health.value);
                Run("click Upgrade");
                // Clicking Upgrade while it is active spends no charge.
                Assert.Equal("4", Text("UpgradeCount"));
                Run("wait 5");
                Hit(boss);
                // Five seconds later, the upgrade has ended and a hit takes 1 (8 to 7).
                Assert.Equal(7f, health.value);
                Run("click AddKnife", "click AddKnife", "click AddKnife", "click AddKnife");
                // Four more add-knife clicks spend the remaining 4 charges.
                Assert.Equal("0", Text("UpgradeCount"));
                Run("click Upgrade", "click Finish", "wait 0.1");
                // At zero, Upgrade opens the ad, and Finish refills the charges to 3.
                Assert.Equal("3", Text("UpgradeCount"));
            });
        }

        // job 4: find way shows the whole path with its bounces in the path colour: free at night, for a rewarded ad by day (the day kept for the next test)
        [Fact]
        public void Find_way_shows_the_whole_path_after_the_ad_by_day_and_free_at_night()
        {
            Fresh(() =>
            {
                // Night runs first, then Sun, so the day setting is what remains afterward.
                foreach (var part in new[] { TimePartOfDay.Night, TimePartOfDay.Sun })
                {
                    Open();
                    LemonManager.instance.TimePartOfDay = part;
                    Run("click FindWay");
                    // The rewarded ad opens only by day; at night the path shows without it.
                    Assert.Equal(part != TimePartOfDay.Night, AdsManager.Rewarded.IsShowing);
                    if (part != TimePartOfDay.Night)
                        Run("click Finish", "wait 0.1");
                    Run("down @Launcher", "move " + Screen(8f, -26f));
                    var dots = Player.Find("GuideLine").GetComponentsInChildren<Guide>();
                    // A dot left of x = 19 and above y = 20 lies past the wall bounce, so the full
                    // path is drawn.
                    Assert.Contains(dots, d => d.transform.position.x < 19f && d.transform.position.y > 20f);
                    // Every dot uses the manager's path colour.
                    Assert.All(dots, d => Assert.Equal(LemonManager.instance.pathLineColor, d.GetComponent<SpriteRenderer>().color));
                    Run("up " + Screen(8f, -26f));
                }
            });
        }
    }
}
