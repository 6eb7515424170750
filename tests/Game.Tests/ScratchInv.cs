using System;
using System.Linq;
using Host;
using LemonInvaders;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class ScratchInv
    {
        readonly ITestOutputHelper o;
        public ScratchInv(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Knife()
        {
            Play.WithFreshData(() =>
            {
                SceneManager.Register(LemonInvadersScene.Name, LemonInvadersScene.Build);
                UnityEngine.Random.InitState(5);
                PlayerPrefsData.invaderHighestWave = 1;
                SceneManager.LoadNow(LemonInvadersScene.Name);
                var p = new Player();
                while (Player.Find("Wave").GetComponent<TMPro.TextMeshProUGUI>().text == "") Engine.Step();
                var s = Camera.main.WorldToScreenPoint(new Vector3(8, -26));
                p.Run("down @Launcher"); p.Run($"move {s.x} {s.y}"); p.Run($"up {s.x} {s.y}");
                for (int i = 0; i < 60; i++)
                {
                    var k = UnityEngine.Object.FindObjectOfType<KnifeBullet>();
                    o.WriteLine(k == null ? "none" : k.transform.position.ToString() + " " + string.Join(",", UnityEngine.Object.FindObjectsOfType<EnemyBase>().Select(e => e.transform.position.ToString())));
                    p.Run("wait 0.05");
                }
            });
        }
    }
}
