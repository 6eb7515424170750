using System.Collections.Generic;
using AnalyticsSystem;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem.AdsServices.AppLovin;
using VelvaLin.SceneTransitionerSystem;

namespace Host
{
    /// <summary>The program's start: BootGame behind a black fader, its two logos (shown and scaled in by the boot), the loading screen that opens home,
    /// the ads kept across scenes, the audio, the remote config, and the analytics trackers (money and ads) kept across scenes with the ads.</summary>
    public static class BootScene
    {
        public const string Name = "Boot";

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            var ads = Object.FindObjectOfType<AppLovinAdsService>();
            if (ads.GetComponentInChildren<AnalyticsLogMoneyOnChanged>() == null)
            {
                var analytics = Host.Build.Object("Analytics", ads.transform);
                analytics.AddComponent<AnalyticsLogMoneyOnChanged>();
                analytics.AddComponent<ABI_Tracking_Firebase>();
                analytics.AddComponent<ABI_Tracking_AppsFlyer>();
            }
            TestRemoteConfigSystemScene.RemoteConfig(false);
            var transitioner = SceneTransitioner.Default != null ? SceneTransitioner.Default : HomeScene.LoadingScreen();

            Host.Build.Camera();
            var canvas = Host.Build.Canvas();
            var logos = Host.Build.Rect("Logos", canvas, 1080, 1920);
            var listLogo = new List<GameObject>();
            foreach (var (name, y) in new[] { ("LogoTomato", 300f), ("LogoLemon", -300f) })
            {
                var logo = Host.Build.Rect(name, logos, 500, 500, 0, y);
                logo.gameObject.AddComponent<Image>().sprite = Sprite.Blank(name);
                logo.gameObject.SetActive(false);
                listLogo.Add(logo.gameObject);
            }

            var fader = Host.Build.Rect("Fader", canvas, 1080, 1920);
            fader.gameObject.AddComponent<Image>().color = Color.black;
            var faderManager = fader.gameObject.AddComponent<FaderScreenManager>();
            Host.Build.Set(faderManager, "canvasGroup", fader.gameObject.AddComponent<CanvasGroup>());

            var boot = Host.Build.Add<BootGame>("BootGame");
            Host.Build.Set(boot, "sceneTransitioner", transitioner);
            Host.Build.Set(boot, "appLovinAdsService", ads);
            Host.Build.Set(boot, "listGameObjectEnableAfterAskATT", listLogo);
            Host.Build.Set(boot, "appsflyerCustomHost", "");
        }
    }
}
