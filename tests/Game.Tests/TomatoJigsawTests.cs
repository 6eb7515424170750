using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DataSystem;
using DataSystem.Money;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using VelvaLin.SaveGameSystem;
using Xunit;

namespace Game.Tests
{
    public class TomatoJigsawTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test drives its own Player.
        /// </summary>
        readonly Player p = new Player();

        /// <summary>
        /// Each test starts from fresh data: zero coins, level 1, no wins.
        /// </summary>
        static void WithData(Action test) => Play.WithFreshData(test);

        /// <summary>The Jigsaw scene (ads loaded), its level started by the lobby's Play.</summary>
        void Start()
        {
            Play.Scene(TomatoJigsawScene.Build);
            // The 2.5 s wait lets the scene load before the lobby's Play is clicked. The 0.5 s
            // wait lets the pieces get laid out.
            Run("wait 2.5", "click Play", "wait 0.5");
        }

        void Run(params string[] commands)
        {
            foreach (var c in commands)
                p.Run(c);
        }

        /// <summary>
        /// Each drag takes 0.1 s. Landing on an empty cell costs a move, while a taken cell or a
        /// drop outside the grid costs nothing.
        /// </summary>
        void Put(int piece, int cell) => p.Run($"drag @Piece{piece} @Cell{cell} 0.1");

        /// <summary>
        /// Piece i on cell i is the winning board for level 1. Each Put costs a move, so
        /// FillRight(3) leaves 10 - 3 = 7.
        /// </summary>
        void FillRight(int count)
        {
            for (int i = 0; i < count; i++)
                Put(i, i);
        }

        static string Text(string name) => Player.Find(name).GetComponent<TextMeshProUGUI>().text;

        /// <summary>
        /// Names are sorted so the check does not depend on where the pieces sit in the hierarchy.
        /// </summary>
        static string[] Children(string path) => Player.Find(path).GetComponentsInChildren<TomatoJigsaw.JigsawPiece>().Select(piece => piece.name).OrderBy(n => n).ToArray();

        static int CellOf(int piece) => Player.Find("Piece" + piece).GetComponent<TomatoJigsaw.JigsawPiece>().CellIndex;

        // job 1: home → Play → Tomato → Jigsaw loads the scene behind the loading screen; Play lays the level's pieces out in the sandbox, moves at their maximum
        [Fact]
        public void Play_from_home_starts_the_current_level_with_its_pieces_in_the_sandbox_and_all_moves()
        {
            WithData(() =>
            {
                Play.Scene(HomeScene.Build);
                Run("click Play", "wait 1", "click Tomato", "wait 1.5", "click Jigsaw", "wait 3");
                Assert.Equal(TomatoJigsawScene.Name, SceneManager.GetActiveScene().name);
                Assert.Null(Player.Find("PlayingUI"));
                Assert.Null(Player.Find("Piece0"));

                Run("click Play", "wait 0.5");
                Assert.Null(Player.Find("LobbyUI"));
                // A level starts with all 10 moves.
                Assert.Equal("10", Text("TextMoveCounter"));
                Assert.Equal("Level 1", Text("TextLevel"));
                Assert.Equal(4, Player.Find("Board").transform.childCount);
                Assert.Equal(new[] { "Piece0", "Piece1", "Piece2", "Piece3" }, Children("Sandbox/Pieces"));
                var xs = Player.Find("Sandbox/Pieces").GetComponentsInChildren<TomatoJigsaw.JigsawPiece>().Select(piece => piece.transform.position.x).OrderBy(x => x).ToArray();
                // Neighbouring pieces sit at least 0.8 apart, and every piece lies within ±4.2 on
                // x.
                Assert.All(xs.Zip(xs.Skip(1)), pair => Assert.True(pair.Second - pair.First >= 0.8f));
                Assert.All(xs, x => Assert.InRange(x, -4.2f, 4.2f));
            });
        }

        // job 2: a piece dropped on an empty cell goes there and costs a move; moved to another empty cell it costs one more;
        // dropped on a taken cell or outside the grid it goes back to the sandbox, free
        [Fact]
        public void Dragging_a_piece_onto_an_empty_cell_puts_it_there_and_costs_a_move()
        {
            WithData(() =>
            {
                Start();
                Put(2, 0);
                Assert.Equal(0, CellOf(2));
                Assert.Equal("Cell0", Player.Find("Piece2").transform.parent.name);
                Assert.Equal("9", Text("TextMoveCounter"));

                Put(2, 3);
                Assert.Equal(3, CellOf(2));
                Assert.Equal("8", Text("TextMoveCounter"));

                // Cell 3 already holds Piece2, so Piece1 goes back to the sandbox. Together with
                // Piece2's drop on the sandbox, the counter stays at 8.
                Put(1, 3);
                p.Run("drag @Piece2 @SandboxPoint 0.1");
                p.Run("wait 0.5");
                Assert.Equal(new[] { "Piece0", "Piece1", "Piece2", "Piece3" }, Children("Sandbox/Pieces"));
                Assert.Equal("8", Text("TextMoveCounter"));
            });
        }

        // job 3: the right board wins: win popup with 10 coins (added), Next plays level 2 and saves it as the highest level, kept after a restart
        [Fact]
        public void Right_board_wins_coins_and_Next_starts_the_next_level_saved_across_a_restart()
        {
            WithData(() =>
            {
                Start();
                FillRight(3);
                Assert.Equal("7", Text("TextMoveCounter"));
                Put(3, 3);
                // The win popup needs the 6 s wait before it has opened.
                p.Run("wait 6");
                Assert.True(Player.Find("PopupWinTomatoJigsawMode").GetComponent<TomatoJigsaw.UI.PopupWinTomatoJigsawMode>().Window.IsOpened);
                Assert.Equal("10", Text("TextRewardCoin"));
                // Coins start at 0 under fresh data, so 10 shows the reward was added to the
                // balance.
                Assert.Equal(10m, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal("10", Text("TextCoin"));
                Assert.Equal(1, TrackingDI.GetMiniGameNumberWin(MiniGameId.TomatoJigsaw));

                Run("click Next", "wait 1");
                Assert.Null(Player.Find("PopupWinTomatoJigsawMode"));
                Assert.Equal("Level 2", Text("TextLevel"));
                Assert.Equal(6, Children("Sandbox/Pieces").Length);
                Assert.Equal("10", Text("TextMoveCounter"));

                // Quitting and re-initialising the save stands in for a restart. Only the saved
                // highest level and coins carry Level 2 over.
                Engine.Quit();
                SaveGame.Init();
                Assert.Equal(2, TomatoJigsaw.Player.Level.GetCurrentModeData("tomato_jigsaw_mode").HighestLevel);
                Start();
                Assert.Equal("Level 2", Text("TextLevel"));
                Assert.Equal(6, Children("Sandbox/Pieces").Length);
                Assert.Equal(10m, MoneyDI.GetAmount(MoneyType.Coin));
            });
        }

        // job 3: a full board with pieces swapped loses, and so do moves run out: "out of move", then the lose popup with the level; Replay starts it again
        [Fact]
        public void Wrong_board_or_no_moves_left_loses_and_Replay_starts_the_level_again()
        {
            WithData(() =>
            {
                Start();
                // Pieces 0 and 1 are swapped, so the full board is wrong and ends the level as a
                // loss.
                Put(0, 1);
                Put(1, 0);
                Put(2, 2);
                Put(3, 3);
                p.Run("wait 0.5");
                Assert.Equal("out of move", Text("TextOutOfMove"));
                // At 0.5 s only the "out of move" text shows. The lose popup follows after the
                // extra wait.
                Assert.Null(Player.Find("PopupLoseTomatoJigsawMode"));
                p.Run("wait 4");
                Assert.Null(Player.Find("TextOutOfMove"));
                Assert.Equal("Level 1", Text("TextLoseLevel"));
                Assert.Equal(0m, MoneyDI.GetAmount(MoneyType.Coin));

                Run("click Replay", "wait 1");
                Assert.Null(Player.Find("PopupLoseTomatoJigsawMode"));
                Assert.Equal(new[] { "Piece0", "Piece1", "Piece2", "Piece3" }, Children("Sandbox/Pieces"));
                Assert.Equal("10", Text("TextMoveCounter"));

                // With i % 2, piece 0 alternates between cells 0 and 1, and every move lands on a
                // different empty cell. Nine moves leave 10 - 9 = 1, with the piece ending on cell
                // 0.
                for (int i = 0; i < 9; i++)
                    Put(0, i % 2);
                Assert.Equal("1", Text("TextMoveCounter"));
                Assert.Null(Player.Find("TextOutOfMove"));
                // Moving to cell 1 uses the last move, which triggers "out of move" without a full
                // board.
                Put(0, 1);
                Assert.NotNull(Player.Find("TextOutOfMove"));
                p.Run("wait 4.5");
                Assert.Equal("Level 1", Text("TextLoseLevel"));
            });
        }

        // job 4: +2 moves by a finished rewarded ad, none by a skipped one; Home from the win popup goes home after the interstitial
        [Fact]
        public void Rewarded_ad_adds_two_moves_when_finished_and_Home_goes_home_after_the_interstitial()
        {
            WithData(() =>
            {
                Start();
                Run("click AddMove", "click Finish");
                // A finished ad gives +2, so 10 becomes 12.
                Assert.Equal("12", Text("TextMoveCounter"));
                // The 2.5 s wait lets the next rewarded ad load. Skipping it adds nothing.
                Run("wait 2.5", "click AddMove", "click Skip");
                Assert.Equal("12", Text("TextMoveCounter"));

                TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.LemonTrap);
                FillRight(4);
                Run("wait 6", "click Home", "wait 0.5");
                Assert.NotNull(Player.Find("FakeAdsFullScreen"));
                // The interstitial opens over the jigsaw mode. Home is reached only after Skip.
                Assert.NotNull(Player.Find("TomatoJigsawMode"));
                Run("click Skip", "wait 3");
                Assert.Equal(HomeScene.Name, SceneManager.GetActiveScene().name);
            });
        }

        // issue 22: AddMove right after a watched ad finds none loaded: the service loads one and it opens once loaded; Finish adds 2 more moves
        [Fact]
        public void AddMove_with_no_ad_loaded_opens_the_ad_once_it_has_loaded()
        {
            WithData(() =>
            {
                Start();
                // The ad was just used, so the second AddMove finds none loaded. After 1 s it
                // still has not opened.
                Run("click AddMove", "click Finish", "click AddMove", "wait 1");
                Assert.Equal("12", Text("TextMoveCounter"));
                Assert.Null(Player.Find("FakeAdsFullScreen"));
                // About 2.2 s after the request the ad has loaded and opened. Finishing it takes
                // 12 to 14.
                Run("wait 1.2", "click Finish");
                Assert.Equal("14", Text("TextMoveCounter"));
            });
        }
    }
}
