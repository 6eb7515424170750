/*
 * Builds the home scene in code. Audio, ads, the camera, a canvas and the coin display come first,
 * then the main menu and four popups are added under that canvas. Each popup's content rect comes
 * back through an out parameter, and the popup's children are added to that rect. Buttons, texts
 * and arrays are passed to each component with Host.Build.Set under field-name strings. The
 * loading screen is built last, and only when SceneTransitioner.Default is still null.
 */
using System.Collections.Generic;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.SceneTransitionerSystem;
using VelvaLin.UI.ProgressSystem;
using VelvaLin.WindowSystem;

namespace Host
{
    /// <summary>The home menu: Setting and Play, the settings, choose-player, Tomato and Lemon popups (each a Window registered under its class name), and the loading screen kept across scenes.</summary>
    public static class HomeScene
    {
        public const string Name = "Home";

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            Host.Build.Camera();
            var canvas = Host.Build.Canvas();
            MoneySetup.CoinDisplay(canvas);

            // The two menu buttons are children of the menu object itself, and animBG is given an
            // empty array rather than being left unset.
            var menu = Host.Build.Add<MainMenuManager>("Menu", canvas);
            Host.Build.Set(menu, "buttonSetting", Button("Setting", menu.transform));
            Host.Build.Set(menu, "buttonPlay", Button("Play", menu.transform));
            Host.Build.Set(menu, "animBG", new GameObject[0]);

            var setting = Host.Build.Popup<PopupSetting>(canvas, out var settingContent, 0.3f, register: true);
            var settingWindow = setting.GetComponent<Window>();
            // The version label is a 400 by 60 rect inside the popup content, carrying a
            // TextMeshProUGUI that is passed as textVersion.
            Host.Build.Set(setting, "textVersion", Host.Build.Rect("Version", settingContent, 400, 60).gameObject.AddComponent<TextMeshProUGUI>());
            // Close is wired straight to the popup's own Window.CloseWindow, with no PopupSetting
            // field in between.
            Button("Close", settingContent).onClick.AddListener(settingWindow.CloseWindow);
            AudioSetup.SettingControls(settingContent);

            var player = Host.Build.Popup<PopupSelectPlayer>(canvas, out var playerContent, 0.3f, register: true);
            playerContent.gameObject.AddComponent<CanvasGroup>();
            Host.Build.Set(player, "buttonCharacterTomato", Button("Tomato", playerContent));
            Host.Build.Set(player, "buttonCharacterLemon", Button("Lemon", playerContent));
            Host.Build.Set(player, "buttonBack", Button("Back", playerContent));

            var tomato = Host.Build.Popup<PopupSelectTomatoMiniGame>(canvas, out var tomatoContent, 0f, register: true);
            var tomatoWindow = tomato.GetComponent<Window>();
            Host.Build.Set(tomato, "buttonTomatoFeeding", Button("Feeding", tomatoContent));
            Host.Build.Set(tomato, "buttonTomatoCrazy", Button("Crazy", tomatoContent));
            Host.Build.Set(tomato, "buttonTomatoJigsaw", Button("Jigsaw", tomatoContent));
            var items = Host.Build.Rect("Items", tomatoContent, 900, 1200);
            // This builds 18 image cells in 3 columns 300 wide and 6 rows 200 high. Column i % 3
            // gives x of -300, 0 or 300, and row i / 3 gives y from 500 down to -500. For example,
            // Item7 is in column 1, row 2, at (0, 100).
            for (int i = 0; i < 18; i++)
                Host.Build.Rect("Item" + i, items, 300, 200, -300 + 300 * (i % 3), 500 - 200 * (i / 3)).gameObject.AddComponent<Image>();
            // Only the items grid, not the whole Tomato popup, becomes the window's
            // targetCloseWindow.
            tomatoWindow.targetCloseWindow = items;

            var lemon = Host.Build.Popup<PopupSelectLemonsMiniGame>(canvas, out var lemonContent, 0f, register: true);
            Host.Build.Set(lemon, "buttonLemonIQ", Button("IQTest", lemonContent));
            Host.Build.Set(lemon, "buttonLemonTrap", Button("Trap", lemonContent));
            Host.Build.Set(lemon, "buttonLemonInvaders", Button("Invaders", lemonContent));

            CheatSetup.Home();

            // A transitioner that is already the default is reused, so returning to Home does not
            // add a second loading screen.
            if (SceneTransitioner.Default == null)
                LoadingScreen();
        }



        /// <summary>
        /// Makes a 300 by 120 rect with an Image and a full-size Label child whose text is the
        /// button's name. The Button component is added last and returned.
        /// </summary>
        static Button Button(string name, Transform parent)
        {
            var rect = Host.Build.Rect(name, parent, 300, 120);
            rect.gameObject.AddComponent<Image>();
            Host.Build.Rect("Label", rect, 300, 120).gameObject.AddComponent<TextMeshProUGUI>().text = name;
            return rect.gameObject.AddComponent<Button>();
        }

        /// <summary>The loading screen: a SceneTransitioner kept across scenes, its window with a background and a progress bar.</summary>
        public static SceneTransitioner LoadingScreen()
        {
            // The root has no parent and carries its own Canvas. Sorting order 100 draws it above
            // canvases that have a lower order.
            var root = (RectTransform)Host.Build.Object("LoadingScreen", null, typeof(RectTransform), typeof(Canvas)).transform;
            root.GetComponent<Canvas>().sortingOrder = 100;
            var rect = Host.Build.Rect("Loading", root, 1080, 1920);
            // The Loading panel starts inactive. The window built on it, its background and the
            // progressor are what the transitioner receives below.
            rect.gameObject.SetActive(false);
            var window = Host.Build.Window(rect, 0.2f);
            var background = Host.Build.Rect("Background", rect, 1080, 1920).gameObject.AddComponent<Image>();
            var bar = Host.Build.Rect("Bar", rect, 800, 40).gameObject.AddComponent<Image>();
            // The bar Image is driven through a ProgressTargetImage reading Progress. It is the
            // only entry in the Progressor's list, whose maxValue is 1.
            var barTarget = bar.gameObject.AddComponent<ProgressTargetImage>();
            barTarget.targetProgress = TargetProgress.Progress;
            barTarget.image = bar;
            var progressor = Host.Build.Add<Progressor>("Progressor", rect);
            Host.Build.Set(progressor, "maxValue", 1f);
            Host.Build.Set(progressor, "listProgressTarget", new List<ProgressTarget> { barTarget });

            var transitioner = root.gameObject.AddComponent<SceneTransitioner>();
            Host.Build.Set(transitioner, "isDefault", true);
            Host.Build.Set(transitioner, "window", window);
            Host.Build.Set(transitioner, "progressor", progressor);
            Host.Build.Set(transitioner, "mainBackground", background);
            Host.Build.Set(transitioner, "minDuration", 1f);
            return transitioner;
        }
    }
}
