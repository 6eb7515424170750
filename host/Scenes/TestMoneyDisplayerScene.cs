/*
 * Builds the coin displayer demo: a world camera and chest, plus a canvas drawn by the UI camera
 * that holds the coin count and three buttons. TestMoneyDisplayer gets the +200 and +300 buttons,
 * the displayer, and the world camera and chest. AddCoinButton gets the third button, its label, a
 * bonus of 1000 and the same displayer.
 */
using MoneyDisplayerSystem.Demo;
using TMPro;
using UnityEngine;

namespace Host
{
    /// <summary>The coin displayer demo: +200, +300 from a chest in the world, an AddCoinButton (+1000 for a rewarded ad); the coins fly to the count.</summary>
    public static class TestMoneyDisplayerScene
    {
        public const string Name = "TestMoneyDisplayer";

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            // This world camera, not the UI camera behind the canvas, is kept for
            // cameraOfObjectInWorld.
            var camera = Host.Build.Camera();
            var canvas = TestEmissionAndFlyEffectScene.CameraCanvas();
            var coins = MoneySetup.CoinDisplay(canvas);

            var chest = Host.Build.Object("Chest");
            chest.transform.position = new Vector3(0, -3, 0);
            chest.AddComponent<SpriteRenderer>().sprite = Sprite.Blank("chest");

            var demo = Host.Build.Add<TestMoneyDisplayer>("TestMoneyDisplayer");
            Host.Build.Set(demo, "buttonPlusCoin", MoneySetup.Button("ButtonPlusCoin", canvas, "+200", 400));
            Host.Build.Set(demo, "coinDisplayer", coins);
            Host.Build.Set(demo, "buttonPlusCoinFromObjectInWorld", MoneySetup.Button("ButtonPlusCoinFromObjectInWorld", canvas, "+300 from the chest", 200));
            Host.Build.Set(demo, "cameraOfObjectInWorld", camera);
            Host.Build.Set(demo, "emissionPointOnWorld", chest.transform);

            // The label starts empty. The label's TextMeshProUGUI, made by MoneySetup.Button, is
            // found with GetComponentInChildren and passed to AddCoinButton as coinText.
            var addCoin = MoneySetup.Button("ButtonAddCoin", canvas, "", 0);
            var addCoinButton = addCoin.gameObject.AddComponent<AddCoinButton>();
            Host.Build.Set(addCoinButton, "buttonAddCoint", addCoin);
            Host.Build.Set(addCoinButton, "coinText", addCoin.GetComponentInChildren<TextMeshProUGUI>());
            Host.Build.Set(addCoinButton, "coinBonus", 1000);
            // whereCoin is set to this scene's name.
            Host.Build.Set(addCoinButton, "whereCoin", Name);
            Host.Build.Set(addCoinButton, "coinDisplayer", coins);
        }
    }
}
