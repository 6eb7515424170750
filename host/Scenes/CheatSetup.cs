using CheatSystem;
using DataSystem.Money;
using TMPro;
using TomatoCrazy;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>The cheats: on the home screen the hidden opener "CheatOpener" (bottom left), the password popup (Password, Enable, OpenCheatPanel, Close)
    /// and the cheat panel (a button per cheat, Close), both windows registered under their class names on a canvas above the game's;
    /// in the Feeding and Jigsaw scenes the in-game cheat overlay (CheatOnOff, CheatShowHide, CheatRoot/CheatContent with the mode's
    /// show/hide game UI button) over the mode's game UI, with the two popups.</summary>
    public static class CheatSetup
    {
        public static void Home()
        {
            var canvas = Popups();
            var opener = Button("CheatOpener", canvas, "", 140, 140, -470, -890);
            B.Set(opener.gameObject.AddComponent<ButtonOpenEnableCheat>(), "buttonEnableCheat", opener);
        }

        public static void Feeding(RectTransform gameUI) => InGame<ButtonCheat_ShowHideGameUI_TomatoFeedingMode>(gameUI, "FeedingUI");

        public static void Jigsaw(RectTransform gameUI) => InGame<ButtonCheat_ShowHideGameUI_TomatoJigsawMode>(gameUI, "JigsawUI");

        /// <summary>The Crazy mode hides its game UI (the canvas) while its show UI flag is off.</summary>
        public static void Crazy(TomatoCrazyMode mode, RectTransform gameUI)
        {
            B.Set(mode, "gameUI", gameUI.gameObject.AddComponent<CanvasGroup>());
        }

        /// <summary>The in-game overlay over the game UI, with the mode's show/hide game UI cheat T.</summary>
        static void InGame<T>(RectTransform gameUI, string label) where T : ButtonCheatBase
        {
            var canvas = Popups();
            var overlay = B.Rect("CheatUiInGame", canvas, 160, 80, -460, -300).gameObject.AddComponent<CheatUiInGame>();
            var onOff = Button("CheatOnOff", overlay.transform, "Cheat", 160, 80, 0, 0);
            var showHide = Button("CheatShowHide", onOff.transform, "Show/Hide", 160, 80, 0, -90);
            var root = B.Rect("CheatRoot", onOff.transform, 300, 200, 70, -240);
            var content = B.Rect("CheatContent", root, 300, 200);
            Cheat<T>(label, content, 0, 50, 300);
            B.Set(overlay, "root", root.gameObject);
            B.Set(overlay, "cheatContent", content.gameObject);
            B.Set(overlay, "buttonOnOff", onOff);
            B.Set(overlay, "buttonShowHide", showHide);
            B.Set(overlay, "gameUI", gameUI.gameObject);
        }

        /// <summary>The canvas above the game's with the password popup and the cheat panel, closed.</summary>
        static RectTransform Popups()
        {
            var canvas = B.Canvas("CheatCanvas");
            canvas.GetComponent<Canvas>().sortingOrder = 50;

            var enable = B.Popup<PopupEnableCheat>(canvas, out var content, 0.2f, register: true);
            Close(content);
            var password = B.Rect("Password", content, 600, 120, 0, 300);
            password.gameObject.AddComponent<Image>();
            B.Set(enable, "ipfPassword", password.gameObject.AddComponent<TMP_InputField>());
            B.Set(enable, "buttonEnable", Button("Enable", content, "Enable", 600, 140, 0, 120));
            B.Set(enable, "buttonOpenPopupCheat", Button("OpenCheatPanel", content, "Cheat panel", 600, 140, 0, -60));

            B.Popup<PopupCheatManager>(canvas, out content, 0.2f, register: true);
            Close(content);
            var money = Cheat<ButtonCheat_AddMoney>("AddMoney", content, -270, 750);
            B.Set(money, "moneyType", MoneyType.Coin);
            B.Set(money, "amount", 1000L);
            Cheat<ButtonCheat_ShowInter>("ShowInter", content, 270, 750);
            Cheat<ButtonCheat_ShowRewarded>("ShowRewarded", content, -270, 590);
            Cheat<ButtonCheat_HideAllBanner>("HideAllBanner", content, 270, 590);
            Cheat<ButtonCheat_HideAllMRec>("HideAllMRec", content, -270, 430);
            Cheat<ButtonCheat_ChangeAdsFakeActiveMode>("AdsActiveMode", content, 270, 430);
            Cheat<ButtonCheat_ChangeAdsFakeShowMode>("AdsShowMode", content, -270, 270);
            var mediation = Button("MediationDebugger", content, "Mediation debugger", 500, 140, 270, 270);
            B.Set(mediation.gameObject.AddComponent<ButtonShowAppLovinMediation>(), "button", mediation);
            Cheat<ButtonCheat_UnlockAllTomatoLevel>("UnlockAllLevels", content, -270, 110);
            Cheat<ButtonCheat_EnableDisableCheatUiInGame>("CheatUiInGameOnOff", content, 270, 110);
            Cheat<ButtonCheat_ShowHideGameUI_TomatoFeedingMode>("FeedingUI", content, -270, -50);
            Cheat<ButtonCheat_ShowHideGameUI_TomatoJigsawMode>("JigsawUI", content, 270, -50);
            Cheat<ButtonCheat_ShowHideGameUI_TomatoCrazyMode>("CrazyUI", content, -270, -210);
            return canvas;
        }

        /// <summary>A cheat button of type T named NAME, its label as the cheat's text if it has one.</summary>
        static T Cheat<T>(string name, Transform parent, float x, float y, float width = 500) where T : ButtonCheatBase
        {
            var button = Button(name, parent, name, width, 140, x, y);
            var cheat = button.gameObject.AddComponent<T>();
            B.Set(cheat, "button", button);
            if (typeof(T).GetField("textButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null)
                B.Set(cheat, "textButton", button.GetComponentInChildren<TextMeshProUGUI>(true));
            return cheat;
        }


        static void Close(RectTransform content) => Button("Close", content, "Close", 600, 140, 0, -800).onClick.AddListener(content.parent.GetComponent<Window>().CloseWindow);

        static Button Button(string name, Transform parent, string label, float width, float height, float x, float y)
        {
            var rect = B.Rect(name, parent, width, height, x, y);
            rect.gameObject.AddComponent<Image>();
            B.Rect("Label", rect, width, height).gameObject.AddComponent<TextMeshProUGUI>().text = label;
            return rect.gameObject.AddComponent<Button>();
        }
    }
}
