/*
 * Builds the Tomato Jigsaw scene in code. It makes a piece prefab, a board, a horizontally
 * scrolling sandbox for loose pieces, and a controller that joins board, sandbox, prefab and level
 * config. The mode that drives play gets the controller and sandbox, a screen point for the
 * sandbox, the HUD, the lobby and playing panels, the jump scare, the out-of-move text, both
 * popups and three clips. The lobby panel stays active, while the playing panel, lose panel, jump
 * scare and out-of-move text are built inactive. Build ends with the cheat panel and, when no
 * default scene transitioner exists, the loading screen.
 */
using Lemon;
using TMPro;
using TomatoJigsaw;
using TomatoJigsaw.UI;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.SceneTransitionerSystem;
using VelvaLin.WindowSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>Tomato Jigsaw: the mode with its controller, the board (cells of 1.2) above the sandbox of pieces (prefab "Piece", 0.8 wide),
    /// the top bar (TextLevel, CoinDisplayer), the lobby (Play, Back), the playing panel (TextMoveCounter, AddMove), the jump scare and
    /// "out of move" text, the win and lose popups, and the loading screen if the game started here. Levels: Resources "TomatoJigsaw/JigsawLevels".</summary>
    public static class TomatoJigsawScene
    {
        public const string Name = ConstantKey.SCENE.TomatoJigsaw;

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            // The board, its 1.2 cells and the sandbox below are all measured in this size-8
            // camera's world units.
            B.Camera(8f);
            var canvas = B.Canvas();

            // The piece prefab is made while Engine.BuildingAsset is raised. The flag is lowered
            // before the board or anything else is made.
            Engine.BuildingAsset = true;
            var piece = B.Add<JigsawPiece>("Piece");
            piece.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("jigsaw_piece");
            var pieceCollider = piece.gameObject.AddComponent<BoxCollider2D>();
            pieceCollider.size = new Vector2(0.8f, 0.8f);
            B.Set(piece, "boxCollider2D", pieceCollider);
            Engine.BuildingAsset = false;

            var board = B.Add<JigsawBoard>("Board");
            board.transform.position = new Vector3(0, 1.5f, 0);
            B.Set(board, "cellSize", 1.2f);

            // The sandbox is a scene object given a RectTransform so it can hold a ScrollRect. Its
            // Pieces container has the same 8.4 by 1.6 size, and with vertical scrolling off only
            // horizontal drags scroll.
            var sandboxRect = (RectTransform)B.Object("Sandbox", null, typeof(RectTransform)).transform;
            sandboxRect.sizeDelta = new Vector2(8.4f, 1.6f);
            var container = B.Rect("Pieces", sandboxRect, 8.4f, 1.6f);
            var scrollRect = sandboxRect.gameObject.AddComponent<ScrollRect>();
            scrollRect.content = container;
            scrollRect.vertical = false;
            var sandbox = sandboxRect.gameObject.AddComponent<JigsawPieceSandBox>();
            B.Set(sandbox, "rectTransform", sandboxRect);
            B.Set(sandbox, "pieceContainer", container);
            B.Set(sandbox, "boxCollider2D", sandboxRect.gameObject.AddComponent<BoxCollider2D>());
            B.Set(sandbox, "scrollRect", scrollRect);
            // With these values, nine 0.8 pieces and their eight 0.1 gaps come to 8.0: the 8.4
            // width less both 0.2 paddings.
            B.Set(sandbox, "spacing", 0.1f);
            B.Set(sandbox, "paddingLeft", 0.2f);
            B.Set(sandbox, "paddingRight", 0.2f);
            B.Set(sandbox, "snapSpeed", 10f);

            // The level config is loaded from Resources at build time; Resources.Load returns null
            // when nothing of that type is at the path.
            var controller = B.Add<JigsawController>("JigsawController");
            B.Set(controller, "jigsawBoard", board);
            B.Set(controller, "jigsawSandbox", sandbox);
            B.Set(controller, "piecePrefab", piece);
            B.Set(controller, "levelConfig", Resources.Load<JigsawLevelConfig>("TomatoJigsaw/JigsawLevels"));

            var mode = B.Add<TomatoJigsawMode>("TomatoJigsawMode");
            // The mode starts from 10 moves, and the AddMove button is labelled +2 moves.
            B.Set(mode, "maxNumberMove", 10);
            B.Set(mode, "jigsawController", controller);
            B.Set(mode, "jigsawSandbox", sandbox);
            B.Set(mode, "jigsawSandboxPointRelativeScreen", B.Rect("SandboxPoint", canvas, 10, 10, 0, -600));
            B.Set(mode, "textLevel", Text("TextLevel", canvas, "", -200, 860));
            B.Set(mode, "coinDisplayer", MoneySetup.CoinDisplay(canvas));

            var lobby = B.Rect("LobbyUI", canvas, 1080, 400, 0, -200);
            B.Set(mode, "lobbyUI", lobby.gameObject);
            B.Set(mode, "buttonPlay", MoneySetup.Button("Play", lobby, "Play", 0));
            var back = MoneySetup.Button("Back", lobby, "Back", -200);
            B.Set(mode, "buttonBack", back);

            var playing = B.Rect("PlayingUI", canvas, 1080, 200, 0, 700);
            playing.gameObject.SetActive(false);
            B.Set(mode, "playingUI", playing.gameObject);
            B.Set(mode, "textMoveCounter", Text("TextMoveCounter", playing, "", 0, 0));
            // AddMove is made by MoneySetup.Button, then moved to x 300 and resized to 300 by 140,
            // beside the counter at x 0. The answer preview sits at x -380 on the other side.
            var addMove = MoneySetup.Button("AddMove", playing, "+2 moves", 0);
            ((RectTransform)addMove.transform).anchoredPosition = new Vector2(300, 0);
            ((RectTransform)addMove.transform).sizeDelta = new Vector2(300, 140);
            B.Set(mode, "buttonAddMove", addMove);
            var preview = B.Rect("PreviewAnswer", playing, 160, 160, -380, 0).gameObject.AddComponent<Image>();
            preview.sprite = Sprite.Blank("jigsaw_answer");
            B.Set(mode, "imagePreviewAnswer", preview);

            // This JumpScare gets a body image and an empty animation array. Its RunAnimations,
            // ResumeCounting and StopCounting loops therefore play nothing, and only the
            // jump_scare image shows while it is active.
            var jumpScare = B.Rect("JumpScare", canvas, 1080, 1920).gameObject.AddComponent<JumpScare>();
            jumpScare.body = jumpScare.gameObject.AddComponent<Image>();
            jumpScare.body.sprite = Sprite.Blank("jump_scare");
            B.Set(jumpScare, "animations", new DG.Tweening.DOTweenAnimation[0]);
            jumpScare.gameObject.SetActive(false);
            B.Set(mode, "jumpScare", jumpScare);
            var outOfMove = Text("TextOutOfMove", canvas, "out of move", 0, 300);
            outOfMove.gameObject.SetActive(false);
            B.Set(mode, "textOutOfMove", outOfMove);

            // The lose popup lives inside LoseUI, a full-screen panel built inactive, so it cannot
            // show while that panel is off. The win popup sits directly on the canvas.
            var lose = B.Rect("LoseUI", canvas, 1080, 1920);
            lose.gameObject.SetActive(false);
            B.Set(mode, "loseUI", lose.gameObject);
            var popupLose = B.Popup<PopupLoseTomatoJigsawMode>(lose, out var loseContent);
            B.Set(popupLose, "textLevel", Text("TextLoseLevel", loseContent, "", 0, 300));
            B.Set(popupLose, "buttonReplay", MoneySetup.Button("Replay", loseContent, "Replay", 0));
            B.Set(popupLose, "buttonHome", MoneySetup.Button("Home", loseContent, "Home", -200));
            B.Set(mode, "popupLose", popupLose);

            var popupWin = B.Popup<PopupWinTomatoJigsawMode>(canvas, out var winContent);
            B.Set(popupWin, "textRewardCoin", Text("TextRewardCoin", winContent, "", 0, 300));
            B.Set(popupWin, "buttonNext", MoneySetup.Button("Next", winContent, "Next", 0));
            B.Set(popupWin, "buttonHome", MoneySetup.Button("Home", winContent, "Home", -200));
            B.Set(mode, "popupWin", popupWin);

            B.Set(mode, "bgMusic", AudioSetup.Asset("jigsaw_music", "Music", 30f));
            B.Set(mode, "winSfx", AudioSetup.Asset("jigsaw_win", "SFX"));
            B.Set(mode, "audioFlipCard", AudioSetup.Asset("jigsaw_flip_card", "SFX", 0.3f));

            CheatSetup.Jigsaw(canvas);
            if (SceneTransitioner.Default == null)
                HomeScene.LoadingScreen();
        }

        /// <summary>
        /// This scene's label helper makes 500 by 100 labels, larger than Tomato Feeding's 300 by
        /// 80.
        /// </summary>
        static TextMeshProUGUI Text(string name, Transform parent, string text, float x, float y)
        {
            var label = B.Rect(name, parent, 500, 100, x, y).gameObject.AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

    }
}
