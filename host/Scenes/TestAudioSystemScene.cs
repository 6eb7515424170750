using UnityEngine;
using VelvaLin.AudioSystem.Demo;

namespace Host
{
    /// <summary>The audio demo: a click plays importantClick (UI group); its music, sfx and UI volumes apply every frame while each is switched on.</summary>
    public static class TestAudioSystemScene
    {
        public const string Name = "TestAudioSystem";

        public static void Build()
        {
            AudioSetup.Build();
            Host.Build.Camera();
            var demo = Host.Build.Add<TestAudioSystem>("TestAudioSystem");
            Host.Build.Set(demo, "importantClick", AudioSetup.Asset("importantClick", "UI", 0.5f));
            Host.Build.Set(demo, "normalClick", AudioSetup.Asset("normalClick", "Music", 2f));
            Host.Build.Set(demo, "musicVolume", 0.8f);
            Host.Build.Set(demo, "sfxVolume", 0.6f);
            Host.Build.Set(demo, "uiVolume", 1f);
        }
    }
}
