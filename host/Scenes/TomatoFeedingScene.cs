/*
 * Builds the Tomato Feeding scene in code. It starts with audio, ads, a camera and two canvases,
 * then makes one shared food prefab, then the picker, tomato, blender, dish managers and mode, and
 * pairs each component with its references under field-name strings in B.Set calls. The mode is
 * the hub: it receives the picker, tomato, dish manager, blender and prefab, the HUD texts and
 * buttons, the mission item bar, the jump scare and the win and lose popups. The dish manager gets
 * the mode only after the mode exists. One array of three item ids drives the bar, both item
 * popups and the shop, so they stay in step.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using TMPro;
using TomatoFeeding;
using TomatoFeeding.UI;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.FsmSystem;
using VelvaLin.SceneTransitionerSystem;
using VelvaLin.UI;
using VelvaLin.WindowSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>Tomato Feeding (camera of size 5): up to ten foods on the picker's slots (prefab "Food", each named by its food id, its dish under it),
    /// the tomato "Tomato" below them (layer TomatoCharacter) with its speech bubble, the blender "Blender" at the bottom right (layer WaterBlender),
    /// the dish pile; the top bar (Back, TextLevel, TextPoint, TextAngry with its AngryMark, Shop, CoinDisplayer), the mission items bar,
    /// the dark, the hand, the jump scare; the popups (level select with Level1..Level5, LoadingAnim, mission items, blender items, shop, mayday, win, lose).
    /// Tapping above the foods (screen y about 1730) taps no object.</summary>
    public static class TomatoFeedingScene
    {
        /// <summary>
        /// The scene's key comes from ConstantKey.SCENE, so this constant and the name handed to
        /// SceneManagement for loading are the same string.
        /// </summary>
        public const string Name = ConstantKey.SCENE.TomatoFeeding;

        /// <summary>
        /// Each item loop below (the bar, both item popups, the shop) walks this array and spaces
        /// its entries by index. Adding an id adds one entry to each and shifts their x positions.
        /// </summary>
        static readonly string[] itemIds = { "item_flashlight", "item_scissor", "item_special_food" };

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            B.Camera(5f);
            var canvas = B.Canvas();
            // Popups get their own canvas with sortingOrder 10, so they draw above any canvas of
            // lower order, such as the main canvas if it keeps the default 0.
            var popups = B.Canvas("PopupCanvas");
            popups.GetComponent<Canvas>().sortingOrder = 10;

            // The food prefab is made once and passed to the picker, the blender and the mode, so
            // all three get the same object.
            var food = FoodPrefab();

            var picker = B.Add<FoodPicker>("FoodPicker");
            var slots = new List<Transform>();
            // Ten slots on a grid of four columns and rows 1.4 apart: the column is i % 4 and the
            // row is i / 4. Slot 0 lands at (-2.1, 3.2), slot 5 at (-0.7, 1.8) and slot 9 at
            // (-0.7, 0.4). The third row holds only slots 8 and 9.
            for (int i = 0; i < 10; i++)
            {
                var slot = B.Object("Slot" + i, picker.transform).transform;
                slot.position = new Vector3(-2.1f + 1.4f * (i % 4), 3.2f - 1.4f * (i / 4), 0f);
                slots.Add(slot);
            }
            B.Set(picker, "foodPrefab", food);
            B.Set(picker, "listSlot", slots);

            var eatSfx = AudioSetup.Asset("tomato_eat", "SFX", 0.5f);
            // The tomato sits at y -2.5, below the slot grid. It is on the TomatoCharacter layer
            // with a 2 by 2 box collider, so 2D physics queries filtered to that layer can hit it.
            var tomato = B.Add<TomatoFeedingCharacter>("Tomato");
            tomato.transform.position = new Vector3(0f, -2.5f, 0f);
            tomato.gameObject.layer = LayerMask.NameToLayer("TomatoCharacter");
            tomato.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
            B.Set(tomato, "skeletonAnimation", tomato.gameObject.AddComponent<SkeletonAnimation>());
            B.Set(tomato, "eatFoodSfx", eatSfx);
            B.Set(tomato, "foodPicker", picker);

            // The bubble is an 800 by 160 UI rect on the main canvas, with its text rect 40
            // narrower and 20 shorter. It is built inactive, and the tomato receives only its
            // PopupSpeak.
            var bubble = B.Rect("SpeechBubble", canvas, 800, 160, 0, -160);
            var speak = bubble.gameObject.AddComponent<PopupSpeak>();
            B.Set(speak, "imageBubble", bubble.gameObject.AddComponent<Image>());
            B.Set(speak, "textContent", B.Rect("Text", bubble, 760, 140).gameObject.AddComponent<TextMeshProUGUI>());
            bubble.gameObject.SetActive(false);
            B.Set(tomato, "popupSpeak", speak);

            // The blender sits at (2, -4) on the WaterBlender layer. Its Lights child is built
            // hidden, and it starts with an empty ingredient list rather than null.
            var blender = B.Add<FoodBlender>("Blender");
            blender.transform.position = new Vector3(2f, -4f, 0f);
            blender.gameObject.layer = LayerMask.NameToLayer("WaterBlender");
            blender.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1.5f);
            blender.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("blender");
            var lights = B.Object("Lights", blender.transform);
            lights.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("blender_lights");
            lights.SetActive(false);
            B.Set(blender, "lights", lights);
            B.Set(blender, "foodPrefab", food);
            B.Set(blender, "lisIngredient", new List<string>());
            B.Set(blender, "addIngredientSfx", AudioSetup.Asset("blender_add", "SFX", 0.3f));
            B.Set(blender, "blenderSfx", AudioSetup.Asset("blender_blend", "SFX", 1f));
            // The blender's two states, idle and blend_food, go straight into its public mainGraph
            // field, unlike the mode's graph below.
            blender.mainGraph = new FsmGraph(new State("idle"), new State("blend_food"));

            // The dish pile is a child placed at (-2, -3). The dish manager starts with an empty
            // dish list and references the tomato and blender built above.
            var dishes = B.Add<DishManager>("DishManager");
            var pile = B.Object("DishPile", dishes.transform).transform;
            pile.position = new Vector3(-2f, -3f, 0f);
            B.Set(dishes, "dishPile", pile);
            B.Set(dishes, "listDish", new List<Dish>());
            B.Set(dishes, "tomatoCharacter", tomato);
            B.Set(dishes, "foodBlender", blender);

            var selection = B.Add<DishSelectionManager>("DishSelection");
            var glow = B.Object("SfxChiOp", selection.transform);
            glow.SetActive(false);
            B.Set(selection, "sfxChiOp", glow);

            // The mode is created after the dish manager, so the dish manager's reference to it
            // can only be passed here, once the mode exists.
            var mode = B.Add<TomatoFeedingMode>("TomatoFeedingMode");
            B.Set(dishes, "tomatoFeedingMode", mode);
            B.Set(mode, "mainGraph", new FsmGraph(new State("lobby"), new State("create_request"), new State("make_request"),
                new State("throw_away_food"), new State("eat_food"), new State("lose"), new State("win")));
            B.Set(mode, "foodPicker", picker);
            B.Set(mode, "tomatoCharacter", tomato);
            B.Set(mode, "dishManager", dishes);
            B.Set(mode, "foodBlender", blender);
            B.Set(mode, "foodPrefab", food);
            B.Set(mode, "currentLevel", 1);

            // A full 1080 by 1920 overlay at 80% black. Its raycastTarget is off, so when shown it
            // darkens the screen without catching taps meant for UI behind it.
            var dark = B.Rect("Dark", canvas, 1080, 1920).gameObject;
            var darkImage = dark.AddComponent<Image>();
            darkImage.color = new Color(0f, 0f, 0f, 0.8f);
            darkImage.raycastTarget = false;
            dark.SetActive(false);
            B.Set(mode, "dark", dark);

            // Back is made by MoneySetup.Button, then its size and position are overwritten to 200
            // by 100 at (-420, 880). Shop below gets the same treatment at (420, 800), so the two
            // flank the level, point and angry texts at x -160 and 160.
            var back = MoneySetup.Button("Back", canvas, "Back", 880);
            ((RectTransform)back.transform).sizeDelta = new Vector2(200, 100);
            ((RectTransform)back.transform).anchoredPosition = new Vector2(-420, 880);
            B.Set(mode, "buttonBack", back);
            B.Set(mode, "textLevel", Text("TextLevel", canvas, "", -160, 880));
            B.Set(mode, "textPoint", Text("TextPoint", canvas, "0", -160, 800));
            // AngryMark is a child of the angry text, 180 to its right and hidden at start. Only
            // the text itself is handed to the mode.
            var angry = Text("TextAngry", canvas, "", 160, 800);
            var angryMark = B.Rect("AngryMark", angry.transform, 60, 60, 180, 0);
            angryMark.gameObject.AddComponent<Image>().sprite = Sprite.Blank("angry_mark");
            angryMark.gameObject.SetActive(false);
            B.Set(mode, "textAngry", angry);
            var shop = MoneySetup.Button("Shop", canvas, "Shop", 800);
            ((RectTransform)shop.transform).sizeDelta = new Vector2(200, 100);
            ((RectTransform)shop.transform).anchoredPosition = new Vector2(420, 800);
            B.Set(mode, "buttonShop", shop);
            // The coin display is passed twice: once as the displayer and once, through its
            // transform, as emissionCoinPoint.
            var coins = MoneySetup.CoinDisplay(canvas);
            B.Set(mode, "coinDisplayer", coins);
            B.Set(mode, "emissionCoinPoint", coins.transform);

            // Like the dark overlay, the tutorial hand ignores raycasts, and it starts hidden.
            var hand = B.Rect("HandTutorial", canvas, 120, 120, 0, -300);
            hand.gameObject.AddComponent<Image>().raycastTarget = false;
            hand.gameObject.SetActive(false);
            B.Set(mode, "handTutorial", hand.gameObject);

            // The bar sits at (-300, -860). Its items are named Bar_ plus the id and spaced 160
            // apart from x -160, giving -160, 0 and 160. Only these bar items get a DraggableUI
            // and a DOTweenAnimation; the popup copies get a Button instead.
            var bar = B.Rect("MissionItems", canvas, 480, 160, -300, -860);
            var barItems = new List<MissionItem>();
            for (int i = 0; i < itemIds.Length; i++)
            {
                var item = Item("Bar_" + itemIds[i], bar, itemIds[i], -160 + 160 * i, 0);
                var drag = item.gameObject.AddComponent<DraggableUI>();
                B.Set(item, "draggableUI", drag);
                B.Set(item, "scaleAnim", item.gameObject.AddComponent<DOTweenAnimation>());
                barItems.Add(item);
            }
            var missionItems = bar.gameObject.AddComponent<MissionItemManager>();
            B.Set(missionItems, "listMissionItem", barItems);
            B.Set(mode, "missionItemManager", missionItems);

            // The jump scare is a full-screen rect with Fade and Blink children, each with a
            // CanvasGroup and each built inactive. Blink's image ignores raycasts, while Fade's
            // image goes straight into the public fadeBg field.
            var jumpScare = B.Rect("JumpScare", canvas, 1080, 1920).gameObject.AddComponent<JumpScare>();
            var fade = B.Rect("Fade", jumpScare.transform, 1080, 1920);
            jumpScare.fadeBg = fade.gameObject.AddComponent<Image>();
            B.Set(jumpScare, "fadeGroup", fade.gameObject.AddComponent<CanvasGroup>());
            fade.gameObject.SetActive(false);
            var blink = B.Rect("Blink", jumpScare.transform, 1080, 1920);
            blink.gameObject.AddComponent<Image>().raycastTarget = false;
            B.Set(jumpScare, "blinkGroup", blink.gameObject.AddComponent<CanvasGroup>());
            blink.gameObject.SetActive(false);
            B.Set(mode, "jumpScare", jumpScare);

            B.Set(mode, "bgMusic", AudioSetup.Asset("feeding_music", "Music", 30f));
            B.Set(mode, "winSfx", AudioSetup.Asset("feeding_win", "SFX", 1f));

            // Level select, loading and both item popups are made only on the popup canvas; none
            // of them is handed to the mode.
            LevelSelect(popups);
            B.Popup<Component>(popups, out var loading, 0.2f, "LoadingAnim", true);
            B.Rect("Spinner", loading, 200, 200).gameObject.AddComponent<Image>();

            // FoodBlenderPopup goes through the same helper, whose parameter type requires it to
            // be a MissionItemPopup. Both popups therefore get the same three items, a level text
            // and a close button, differing only in that button's name.
            var itemPopup = B.Popup<MissionItemPopup>(popups, out var itemContent, 0.2f, register: true);
            ItemPopup(itemPopup, itemContent, "CloseItems");
            var blenderPopup = B.Popup<FoodBlenderPopup>(popups, out var blenderContent, 0.2f, register: true);
            ItemPopup(blenderPopup, blenderContent, "CloseBlender");

            // One 300 by 400 shop card per item id, at x -320, 0 and 320. Each card's Id is set
            // directly, and its Buy button is named Buy_ plus the id so the names differ.
            var shopPopup = B.Popup<ShopPopup>(popups, out var shopContent, 0.2f, register: true);
            var shopItems = new List<TomatoMissionItemUI_InShop>();
            for (int i = 0; i < itemIds.Length; i++)
            {
                var rect = B.Rect("Shop_" + itemIds[i], shopContent, 300, 400, -320 + 320 * i, 200);
                var inShop = rect.gameObject.AddComponent<TomatoMissionItemUI_InShop>();
                inShop.Id = itemIds[i];
                B.Set(inShop, "imageIcon", B.Rect("Icon", rect, 200, 200, 0, 80).gameObject.AddComponent<Image>());
                B.Set(inShop, "textPrice", Text("Price", rect, "", 0, -60));
                B.Set(inShop, "buttonBuy", MoneySetup.Button("Buy_" + itemIds[i], rect, "Buy", -160));
                shopItems.Add(inShop);
            }
            B.Set(shopPopup, "listItem", shopItems);
            B.Set(shopPopup, "buttonClose", MoneySetup.Button("CloseShop", shopContent, "Close", -400));

            // The dim is the content's first child, so the title and OK button added after it draw
            // on top of its 60% black.
            var mayday = B.Popup<MaydayPopup>(popups, out var maydayContent, 0.2f, register: true);
            var dim = B.Rect("Dim", maydayContent, 1080, 1920);
            dim.gameObject.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
            B.Set(mayday, "dim", dim.gameObject);
            B.Set(mayday, "textTitle", Text("MaydayTitle", maydayContent, "", 0, 200));
            B.Set(mayday, "buttonOk", MoneySetup.Button("Ok", maydayContent, "OK", -200));

            // The helpers build the win and lose popups and return them so the mode can receive
            // them.
            B.Set(mode, "popupWin", WinPopup(popups));
            B.Set(mode, "popupLose", LosePopup(popups));

            // Cheats come last. The loading screen is built only while SceneTransitioner.Default
            // is still null; SceneManagement.LoadSceneAndLoadingScreen calls through that default.
            CheatSetup.Feeding(canvas);
            if (SceneTransitioner.Default == null)
                HomeScene.LoadingScreen();
        }

        /// <summary>The food prefab: its icon and name, normal, packaged and hover looks, a box collider on the layer Food, and its dish.</summary>
        static Food FoodPrefab()
        {
            // Engine.BuildingAsset is raised while the prefab and its children are made. It is
            // lowered just before the return, so later objects in Build are made with it off.
            Engine.BuildingAsset = true;
            var food = B.Add<Food>("Food");
            food.gameObject.layer = LayerMask.NameToLayer("Food");
            food.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
            // Normal holds the icon and the name label. Packaged and Hover are siblings built
            // hidden, each with its own sprite.
            var normal = B.Object("Normal", food.transform);
            B.Set(food, "normalVisual", normal);
            B.Set(food, "srIcon", B.Object("Icon", normal.transform).AddComponent<SpriteRenderer>());
            B.Set(food, "textFoodName", B.Object("Name", normal.transform).AddComponent<TextMeshPro>());
            var packaged = B.Object("Packaged", food.transform);
            packaged.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("food_bag");
            packaged.SetActive(false);
            B.Set(food, "packagedVisual", packaged);
            var hover = B.Object("Hover", food.transform);
            hover.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("food_glow");
            hover.SetActive(false);
            B.Set(food, "hoverVisual", hover);

            // The dish is a child 0.5 below the food. Food and dish point at each other through
            // dish.currentFood and food.dish, and the dish's yellowArea is its own transform.
            var dish = B.Add<Dish>("Dish", food.transform);
            dish.transform.localPosition = new Vector3(0f, -0.5f, 0f);
            dish.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("dish");
            var boundsLight = B.Object("BoundsLight", dish.transform);
            boundsLight.SetActive(false);
            B.Set(dish, "dishId", "dish");
            B.Set(dish, "boundsLight", boundsLight);
            dish.yellowArea = dish.transform;
            dish.currentFood = food;
            food.dish = dish;
            Engine.BuildingAsset = false;
            return food;
        }

        static void LevelSelect(RectTransform popups)
        {
            var popup = B.Popup<PopupPreTomatoFeedingMode>(popups, out var content, 0.2f, register: true);
            var buttons = new List<ButtonMiniGameLevel>();
            // Five buttons on a three-column grid 300 apart: the column is i % 3 and the row is i
            // / 3. Level1 to Level3 sit at x -300, 0 and 300 on y 300; Level4 and Level5 sit at x
            // -300 and 0 on y 0.
            for (int i = 0; i < 5; i++)
            {
                var rect = B.Rect("Level" + (i + 1), content, 240, 240, -300 + 300 * (i % 3), 300 - 300 * (i / 3));
                var image = rect.gameObject.AddComponent<Image>();
                var lockMark = B.Rect("Lock", rect, 80, 80, 80, 80);
                lockMark.gameObject.AddComponent<Image>().sprite = Sprite.Blank("lock");
                // The gray effect's graphic list holds only the button's own image, so the Lock
                // child is not among its graphics.
                var gray = rect.gameObject.AddComponent<GrayEffectUIReplaceMaterial>();
                B.Set(gray, "m_listGraphic", new List<Graphic> { image });
                B.Set(gray, "m_grayMaterial", new Material((Shader)null) { name = "Gray" });
                var level = rect.gameObject.AddComponent<ButtonMiniGameLevel>();
                B.Set(level, "button", rect.gameObject.AddComponent<Button>());
                B.Set(level, "textLevel", B.Rect("Text", rect, 200, 100).gameObject.AddComponent<TextMeshProUGUI>());
                B.Set(level, "grayEffect", gray);
                B.Set(level, "lockMark", lockMark.gameObject);
                buttons.Add(level);
            }
            B.Set(popup, "listButtonLevel", buttons);
        }

        static void ItemPopup(MissionItemPopup popup, RectTransform content, string close)
        {
            // Popup items are named by the bare id, unlike the Bar_ names in the bar. They sit at
            // x -320, 0 and 320 on y 100, and each gets a Button.
            var items = new List<MissionItem>();
            for (int i = 0; i < itemIds.Length; i++)
            {
                var item = Item(itemIds[i], content, itemIds[i], -320 + 320 * i, 100);
                item.gameObject.AddComponent<Button>();
                items.Add(item);
            }
            B.Set(popup, "listItem", items);
            B.Set(popup, "textLevel", Text("ItemsLevel", content, "", 0, 400));
            B.Set(popup, "buttonClose", MoneySetup.Button(close, content, "Close", -300));
        }

        /// <summary>A mission item: its icon and the amount owned.</summary>
        static MissionItem Item(string name, Transform parent, string itemId, float x, float y)
        {
            // The rect is made inactive before MissionItem is added and the B.Set calls run, then
            // turned back on. Unity therefore runs the component's Awake and OnEnable only after
            // those calls.
            var rect = B.Rect(name, parent, 140, 140, x, y);
            rect.gameObject.SetActive(false);
            var image = rect.gameObject.AddComponent<Image>();
            image.sprite = Sprite.Blank(itemId);
            var item = rect.gameObject.AddComponent<MissionItem>();
            B.Set(item, "itemId", itemId);
            B.Set(item, "imageIcon", image);
            B.Set(item, "textAmount", Text("Amount", rect, "", 40, -50));
            rect.gameObject.SetActive(true);
            return item;
        }

        static PopupWinTomatoFeedingMode WinPopup(RectTransform popups)
        {
            var popup = B.Popup<PopupWinTomatoFeedingMode>(popups, out var content, 0.2f, register: true);
            B.Set(popup, "textCoinReward", Text("TextCoinReward", content, "", 0, 500));
            B.Set(popup, "coinDisplayer", MoneySetup.CoinDisplay(content));

            var clockRect = B.Rect("Clock", content, 800, 200, 0, 250);
            var blocks = B.Rect("Blocks", clockRect, 800, 100, 0, 50);
            var listBlock = new List<MultipleClockHorizontal.MultiBlockInfo>();
            // Four 200-wide blocks centred at x -300, -100, 100 and 300 span -400 to 400, the full
            // 800 width of Blocks. ArrowArea is a 50-high strip below them.
            for (int i = 0; i < 4; i++)
            {
                var block = B.Rect("Block" + i, blocks, 200, 100, -300 + 200 * i);
                listBlock.Add(new MultipleClockHorizontal.MultiBlockInfo { block = block, textValue = B.Rect("Text", block, 200, 100).gameObject.AddComponent<TextMeshProUGUI>() });
            }
            var area = B.Rect("ArrowArea", clockRect, 800, 50, 0, -50);
            var clock = clockRect.gameObject.AddComponent<MultipleClockHorizontal>();
            B.Set(clock, "listBlock", listBlock);
            B.Set(clock, "blockContainer", blocks);
            // This is a composite format string: with string.Format and a value of 3 it reads x3.
            B.Set(clock, "multiDisplayFormat", "x{0}");
            B.Set(clock, "arrowArea", area);
            B.Set(clock, "arrow", B.Rect("Arrow", area, 20, 50));
            B.Set(clock, "arrowMoveSpeed", 600f);
            B.Set(popup, "multipleClock", clock);

            // PanelAds and PanelScene share the same rect, 1080 by 400 at (0, -200), each with two
            // buttons at y 100 and -100. Both stay active as built.
            var ads = B.Rect("PanelAds", content, 1080, 400, 0, -200);
            B.Set(popup, "panelButtonAds", ads.gameObject);
            B.Set(popup, "buttonMultiRewardByAds", MoneySetup.Button("AdsMulti", ads, "Watch ad: multiply", 100));
            B.Set(popup, "buttonContinue", MoneySetup.Button("NoThanks", ads, "No thanks", -100));
            var scene = B.Rect("PanelScene", content, 1080, 400, 0, -200);
            B.Set(popup, "panelButtonChangeScene", scene.gameObject);
            B.Set(popup, "buttonNext", MoneySetup.Button("Next", scene, "Next", 100));
            B.Set(popup, "buttonHome", MoneySetup.Button("WinHome", scene, "Home", -100));
            return popup;
        }

        static PopupLoseTomatoFeedingMode LosePopup(RectTransform popups)
        {
            var popup = B.Popup<PopupLoseTomatoFeedingMode>(popups, out var content, 0.2f, register: true);
            B.Set(popup, "textLevel", Text("LoseLevel", content, "", 0, 400));
            B.Set(popup, "textPoint", Text("LosePoint", content, "", 0, 280));
            B.Set(popup, "timeline", content.gameObject.AddComponent<Animator>());
            B.Set(popup, "buttonReplay", MoneySetup.Button("Replay", content, "Replay", 0));
            B.Set(popup, "buttonHome", MoneySetup.Button("LoseHome", content, "Home", -200));
            return popup;
        }

        /// <summary>
        /// The label helper for this scene makes a 300 by 80 TextMeshProUGUI holding its starting
        /// text.
        /// </summary>
        static TextMeshProUGUI Text(string name, Transform parent, string text, float x, float y)
        {
            var label = B.Rect(name, parent, 300, 80, x, y).gameObject.AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

    }
}
