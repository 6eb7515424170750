/*
 * Builds the pieces shared by the Lemon minigame scenes. Round fills a LemonManager's common UI
 * fields on the manager's own transform and then calls Popups. Popups builds the win and lose
 * popups on the canvas and passes them by name, so it works for any manager that has winPopup and
 * losePopup fields. Sprite, music and sound names are all derived from the lowercased
 * LemonGameType. Button and Text are the positioned helpers the scene builders use.
 */
using System.Collections.Generic;
using Lemon;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>The shared round of a LemonManager (Trap, Invaders) on its UI object: intro text, points, angry marks, health slider (Health),
    /// timer text (Time), back button (BackHome), backgrounds, music, and the win (MultiReward / NoThanks, then Next / Home) and lose
    /// (Revive / NoThanks, then Replay / Home) popups beside it on the canvas (the IQ Test shares the popups).</summary>
    public static class LemonRoundSetup
    {
        public static void Round(LemonManager manager, RectTransform canvas, LemonGameType type, string intro)
        {
            var ui = manager.transform;
            // The asset prefix comes from the enum name. For example, Invaders gives "invaders",
            // which leads to invaders_bg_green, invaders_bg_red, invaders_bg_purple and
            // invaders_music.
            var name = type.ToString().ToLowerInvariant();
            B.Set(manager, "lemonGameType", type);
            B.Set(manager, "introduceText", Text("Introduce", ui, intro, 0, 500));
            B.Set(manager, "pointCountText", Text("PointCount", ui, "", -300, 860));
            B.Set(manager, "angryCountText", Text("AngryCount", ui, "", 300, 860));
            // The health slider cannot be interacted with. It sits at y 760, between the top row
            // at 860 and the timer at 660.
            var health = B.Rect("Health", ui, 600, 60, 0, 760).gameObject.AddComponent<Slider>();
            health.interactable = false;
            B.Set(manager, "healthSlider", health);
            // timeText is assigned directly as a field instead of going through Set.
            manager.timeText = Text("Time", ui, "", 0, 660);
            B.Set(manager, "backHomeButton", Button("BackHome", ui, "Home", -400, 860));
            B.Set(manager, "greenBG", Sprite.Blank(name + "_bg_green"));
            B.Set(manager, "redBG", Sprite.Blank(name + "_bg_red"));
            B.Set(manager, "purpleBG", Sprite.Blank(name + "_bg_purple"));
            B.Set(manager, "musicBG", AudioSetup.Asset(name + "_music", "Music", 60f));
            Popups(manager, canvas, type);
        }

        /// <summary>The win and lose popups of a Lemon round, set on the manager's winPopup and losePopup (LemonManager or LemonIQManager).</summary>
        public static void Popups(MonoBehaviour manager, RectTransform canvas, LemonGameType type)
        {
            var name = type.ToString().ToLowerInvariant();
            var win = B.Popup<PopupWinLemonClone>(canvas, out var winContent);
            // The win popup's coin reward base is 100.
            B.Set(win, "coinRewardBase", 100);
            B.Set(win, "textCoinReward", Text("TextCoinReward", winContent, "", 0, 400));
            B.Set(win, "coinDisplayer", MoneySetup.CoinDisplay(winContent));
            B.Set(win, "multipleClock", Clock(winContent));
            // The ads panel and the change-scene panel are both 1080 by 500 at (0, -300), so they
            // occupy the same spot. Each panel holds two buttons, placed at 100 and -100 through
            // MoneySetup.Button's last argument.
            var panelAds = B.Rect("PanelAds", winContent, 1080, 500, 0, -300);
            B.Set(win, "panelAds", panelAds.gameObject);
            B.Set(win, "buttonMultiRewardByAds", MoneySetup.Button("MultiReward", panelAds, "Multiply (ad)", 100));
            B.Set(win, "buttonNoThanks", MoneySetup.Button("NoThanks", panelAds, "No thanks", -100));
            var winChange = B.Rect("PanelChangeScene", winContent, 1080, 500, 0, -300);
            B.Set(win, "panelChangeScene", winChange.gameObject);
            B.Set(win, "buttonNext", MoneySetup.Button("Next", winChange, "Next", 100));
            B.Set(win, "buttonHome", MoneySetup.Button("Home", winChange, "Home", -100));
            B.Set(win, "soundWin", AudioSetup.Asset(name + "_win", "SFX", 2f));
            B.Set(win, "soundCoin", AudioSetup.Asset(name + "_coin", "SFX"));
            B.Set(manager, "winPopup", win);

            var lose = B.Popup<PopupLoseLemonClone>(canvas, out var loseContent);
            B.Set(lose, "lemonGameType", type);
            // The lose text is built only for its label and is not passed to the popup.
            Text("TextLose", loseContent, "The lemon is gone!", 0, 400);
            var panelRevive = B.Rect("PanelAdsRevive", loseContent, 1080, 500, 0, -300);
            B.Set(lose, "panelAdsRevive", panelRevive.gameObject);
            B.Set(lose, "buttonAdsRevive", MoneySetup.Button("Revive", panelRevive, "Revive (ad)", 100));
            B.Set(lose, "buttonNothanks", MoneySetup.Button("NoThanks", panelRevive, "No thanks", -100));
            var loseChange = B.Rect("PanelChangeScene", loseContent, 1080, 500, 0, -300);
            B.Set(lose, "panelChangeScene", loseChange.gameObject);
            B.Set(lose, "buttonReplay", MoneySetup.Button("Replay", loseChange, "Replay", 100));
            B.Set(lose, "buttonHome", MoneySetup.Button("Home", loseChange, "Home", -100));
            B.Set(manager, "losePopup", lose);
        }

        public static Button Button(string name, Transform parent, string label, float x, float y)
        {
            // y is handed to MoneySetup.Button, and then the position is replaced with (x, y) and
            // the size set to 300 by 140. For example, Hint ends up at (-350, -450).
            var button = MoneySetup.Button(name, parent, label, y);
            var rect = (RectTransform)button.transform;
            rect.anchoredPosition = new Vector2(x, y);
            rect.sizeDelta = new Vector2(300, 140);
            return button;
        }

        public static TextMeshProUGUI Text(string name, Transform parent, string text, float x, float y)
        {
            // Every label is a 900 by 100 rect, whatever its text.
            var label = B.Rect(name, parent, 900, 100, x, y).gameObject.AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        /// <summary>The multiplier clock: four blocks under a sweeping arrow.</summary>
        static MultipleClockHorizontal Clock(Transform parent)
        {
            var area = B.Rect("MultipleClock", parent, 800, 100, 0, 150);
            var blocks = new List<MultipleClockHorizontal.MultiBlockInfo>();
            for (int i = 0; i < 4; i++)
            {
                // The four blocks are 200 wide at x -300, -100, 100 and 300, so together they span
                // -400 to 400, which is exactly the 800-wide area.
                var block = B.Rect("Block" + i, area, 200, 100, -300 + 200 * i);
                blocks.Add(new MultipleClockHorizontal.MultiBlockInfo { block = block, textValue = Text("Value", block, "", 0, 0) });
            }
            var clock = area.gameObject.AddComponent<MultipleClockHorizontal>();
            B.Set(clock, "listBlock", blocks);
            B.Set(clock, "blockContainer", area);
            // The area is both the block container and the arrow area. The 40 by 40 arrow sits at
            // y 60, just above the blocks' top edge at 50, and "x{0}" is a composite format
            // string.
            B.Set(clock, "multiDisplayFormat", "x{0}");
            B.Set(clock, "arrowArea", area);
            B.Set(clock, "arrow", B.Rect("Arrow", area, 40, 40, 0, 60));
            B.Set(clock, "arrowMoveSpeed", 800f);
            return clock;
        }

    }
}
