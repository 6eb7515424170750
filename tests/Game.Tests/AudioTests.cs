/*
 * These xUnit tests cover the audio settings (music, sound and haptic toggles and the volume
 * slider) and check the mixer levels in decibels that result. They also cover pooled audio
 * sources, the audio demo scene, and sound flows across game scenes. A static handler, registered
 * once, appends every log message to logs. Tests clear that list before acting, then compare it
 * with the expected "[Audio] play" lines. Tests that change saved settings run inside FreshStart.
 * A restart is done with Engine.Quit followed by SaveGame.Init, or with Play.Restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataSystem.Setting;
using Host;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AudioSystem;
using VelvaLin.AudioSystem.Demo;
using VelvaLin.SaveGameSystem;
using Xunit;

namespace Game.Tests
{
    public class AudioTests
    {
        /// <summary>
        /// The list is static and shared by every test in the class. xUnit runs the tests of one
        /// class one after another, so clearing it before each check is enough.
        /// </summary>
        static readonly List<string> logs = new List<string>();
        static readonly Player player = new Player();

        /// <summary>
        /// A static constructor runs once, so the handler is attached only once, however many tests
        /// run.
        /// </summary>
        static AudioTests() => Application.logMessageReceived += (text, stack, type) => logs.Add(text);

        static void FreshStart(Action test) => Play.WithFreshData(test);

        /// <summary>A scene with the audio and the settings controls; the popup opens once the scene has started.</summary>
        static GameObject SettingsPopup()
        {
            GameObject popup = null;
            Play.Scene(() =>
            {
                AudioSetup.Build();
                popup = Build.Canvas("SettingsPopup").gameObject;
                AudioSetup.SettingControls(popup.transform);
                // The popup is deactivated during the build. It is activated only after two
                // frames, so its controls first enable after the scene's own start-up.
                popup.SetActive(false);
            });
            Play.Frames(2);
            popup.SetActive(true);
            return popup;
        }

        static float Db(VolumeType type)
        {
            // The mixer parameter is named by VolumeTypeUtility for each type, and the bool that
            // GetFloat returns is not checked.
            AudioSetup.Mixer.GetFloat(VolumeTypeUtility.ToFloatFieldInAudioMixer(type), out float db);
            return db;
        }

        static bool IsOn(string toggle) => Player.Find(toggle).GetComponent<Toggle>().isOn;

        [Fact]
        public void Music_and_sound_switches_silence_their_volumes_until_switched_on_even_after_a_restart()
        {
            FreshStart(() =>
            {
                // One pass for each switch: the music toggle controls Music, and the sound toggle
                // controls both SFX and UI.
                foreach (var (name, types) in new[] { ("MusicToggle", new[] { VolumeType.Music }), ("SoundToggle", new[] { VolumeType.SFX, VolumeType.UI }) })
                {
                    AudioManager.SetVolume(types[0], 0.5f);
                    SettingsPopup();
                    Assert.True(IsOn(name));
                    Assert.All(types, t => Assert.Equal(0f, Db(t)));

                    player.Run("click " + name);
                    Assert.False(IsOn(name));
                    // Switching off puts each of its types at -80 dB.
                    Assert.All(types, t => Assert.Equal(-80f, Db(t)));

                    // The volumes are set to 1 between quitting and starting again. The switch
                    // must still read off and hold -80 dB, so the saved off state wins over the
                    // volume.
                    Engine.Quit();
                    foreach (VolumeType t in types)
                        AudioManager.SetVolume(t, 1);
                    SaveGame.Init();
                    SettingsPopup();
                    Assert.False(IsOn(name));
                    Assert.All(types, t => Assert.Equal(-80f, Db(t)));
                    // Master is not touched by either switch.
                    Assert.Equal(0f, Db(VolumeType.Master));

                    player.Run("click " + name);
                    Assert.True(IsOn(name));
                    Assert.All(types, t => Assert.Equal(0f, Db(t)));
                }
            });
        }

        [Fact]
        public void Volume_slider_sets_the_mixer_volume_of_its_types()
        {
            SettingsPopup();
            Assert.Equal("Volume", Player.Find("VolumeSlider").GetComponent<TMPro.TMP_Text>().text);
            // A slider value of 0.25 is expected to give -60 dB on Master, compared to three
            // decimal places. A value of 1 gives 0 dB.
            player.Run("slide VolumeSlider/Slider 0.25");
            Assert.Equal(-60f, Db(VolumeType.Master), 3);
            Assert.Equal(0.25f, AudioManager.GetVolume(VolumeType.Master), 3);
            player.Run("slide VolumeSlider/Slider 1");
            Assert.Equal(0f, Db(VolumeType.Master), 3);
        }

        [Fact]
        public void Haptic_toggle_stores_in_SettingDI_and_shows_it_when_reopened()
        {
            FreshStart(() =>
            {
                GameObject popup = SettingsPopup();
                Assert.False(SettingDI.Haptic);
                foreach (bool expected in new[] { true, false })
                {
                    player.Run("click HapticToggle");
                    Assert.Equal(expected, SettingDI.Haptic);
                    // Turning the popup off and on makes the toggle read the stored value again,
                    // instead of keeping the state that the click gave it.
                    popup.SetActive(false);
                    popup.SetActive(true);
                    Assert.Equal(expected, Player.Find("HapticToggle").GetComponent<UI.ToggleBeautiful>().Value);
                    // Only the child that matches the state is found: On when enabled, Off when
                    // not.
                    Assert.Equal(expected, Player.Find("HapticToggle/On") != null);
                    Assert.Equal(!expected, Player.Find("HapticToggle/Off") != null);
                }
            });
        }

        [Fact]
        public void Playing_an_asset_logs_its_clip_on_its_group_and_reuses_idle_pooled_sources_up_to_the_maximum()
        {
            Play.Scene(AudioSetup.Build);
            // Stopping all sounds first leaves every pooled source idle before counting.
            AudioManager.Instance.StopAllSounds();
            // true includes inactive children, so idle sources are counted too.
            int Sources() => AudioManager.PoolFolder.GetComponentsInChildren<AudioSourceController>(true).Length;
            AudioAsset hit = AudioSetup.Asset("hit", "SFX", 0.5f);
            logs.Clear();

            AudioSourceController first = hit.Play();
            Assert.Equal(new[] { "[Audio] play hit on SFX" }, logs);
            // The source is still in use after 20 frames and free again by 40.
            Play.Frames(20);
            Assert.True(first.InUse);
            Play.Frames(20);
            Assert.False(first.InUse);

            int sources = Sources();
            // Playing again while a source is idle must not add a source, since the idle one is
            // reused.
            Assert.False(hit.Play().Loop);
            Assert.Equal(sources, Sources());

            // Thirty plays grow the pool only up to maxPool. Then exactly maxPool distinct
            // controllers are returned, so later plays reuse busy sources.
            List<AudioSourceController> played = Enumerable.Range(0, 30).Select(_ => hit.Play()).ToList();
            Assert.Equal(AudioSourceControllerPool.maxPool, Sources());
            Assert.Equal(AudioSourceControllerPool.maxPool, played.Distinct().Count());
            // Every controller returned from the eleventh play on is expected to be in use. The
            // first ten are not checked.
            Assert.All(played.Skip(10), c => Assert.True(c.InUse));
        }

        [Fact]
        public void TestAudioSystem_click_plays_its_sound_and_its_volumes_apply_every_frame()
        {
            FreshStart(() =>
            {
                Play.Scene(TestAudioSystemScene.Build);
                logs.Clear();
                // A press and release at one point plays the demo's importantClick on the UI
                // group.
                player.Run("down 540 960");
                player.Run("up 540 960");
                Assert.Contains("[Audio] play importantClick on UI", logs);
                // The demo's starting levels are expected to be -16 dB for Music, -32 dB for SFX
                // and 0 dB for UI.
                Assert.Equal((-16f, -32f, 0f), (Db(VolumeType.Music), Db(VolumeType.SFX), Db(VolumeType.UI)));

                // Setting the demo's private musicVolume to 0.25 gives -60 dB after one frame, the
                // same as the slider at 0.25. So the demo applies its volumes every frame.
                Build.Set(UnityEngine.Object.FindObjectOfType<TestAudioSystem>(), "musicVolume", 0.25f);
                Play.Frames();
                Assert.Equal(-60f, Db(VolumeType.Music), 3);

                // Switching Music off still wins over the demo's per-frame volume, giving -80 dB.
                // It is switched on again afterwards.
                AudioManager.SetOnOff(VolumeType.Music, false);
                Play.Frames();
                Assert.Equal(-80f, Db(VolumeType.Music));
                AudioManager.SetOnOff(VolumeType.Music, true);
            });
        }

        // issue 33: the first AudioManager applies the saved volumes in its Awake; a sound goes on (not restarted) while time is stopped; music of an asset of no known group plays nothing
        [Fact]
        public void AudioManager_applies_saved_volumes_on_Awake_keeps_sounds_going_at_time_scale_zero_and_skips_unknown_music()
        {
            FreshStart(() =>
            {
                Play.Scene(AudioSetup.Build);
                // The saved Music volume is set to 0 through the settings data only after a
                // restart. Only the Awake of the next AudioManager can then bring the mixer to -80
                // dB.
                AudioManager.SetVolume(VolumeType.Music, 1);
                Play.Restart();
                AudioSettingDI.SetVolume(VolumeType.Music, 0);
                Play.Scene(AudioSetup.Build);
                Assert.Equal(-80f, Db(VolumeType.Music));

                logs.Clear();
                // With time stopped, the sound must be logged only once over 10 frames and still
                // be in use, so it is neither restarted nor ended.
                Time.timeScale = 0;
                AudioSourceController hit = AudioSetup.Asset("hit", "SFX", 0.5f).Play();
                Play.Frames(10);
                // Time scale is restored before the assertions, so a failing check cannot leave
                // time stopped for later tests.
                Time.timeScale = 1;
                Assert.Equal(new[] { "[Audio] play hit on SFX" }, logs);
                Assert.True(hit.InUse);

                AudioAsset lost = AudioSetup.Asset("lost", "SFX");
                // Group id 999 matches no known group, so PlayMusic returns null and plays
                // nothing.
                Build.Set(lost, "audioGroupId", 999L);
                Assert.Null(AudioManager.PlayMusic(lost));
                // The Music volume is put back to 1 for later tests.
                AudioManager.SetVolume(VolumeType.Music, 1);
            });
        }

        // issue 20, job 1: the intro stops the IQ music and plays the welcome on another source; after it the IQ music plays again
        [Fact]
        public void LemonIQTest_music_plays_again_after_the_intro_welcome()
        {
            FreshStart(() =>
            {
                logs.Clear();
                // The IQ test scene is loaded directly, and seven seconds cover its intro.
                UnityEngine.SceneManagement.SceneManager.LoadNow(LemonIQTestScene.Name);
                player.Run("wait 7");
                List<string> played = logs.Where(l => l.StartsWith("[Audio] play iq_")).ToList();
                // The entry right after the welcome must be the IQ music. If the welcome were
                // never played, IndexOf would give -1, and the check would read the first entry
                // instead.
                Assert.Equal("[Audio] play iq_music on Music", played[played.IndexOf("[Audio] play iq_welcome on SFX") + 1]);
            });
        }

        // issue 20, job 2: Tomato Feeding's music stops when Back leaves the mode for Home
        [Fact]
        public void TomatoFeeding_music_stops_after_Back_to_Home()
        {
            FreshStart(() =>
            {
                Play.Scene(HomeScene.Build);
                // The clicks take the game from Home into Tomato Feeding level 1 and back. Each
                // wait gives the scene change or menu time to finish.
                foreach (string c in new[] { "click Play", "wait 1", "click Tomato", "wait 1.5", "click Feeding", "wait 3", "click Level1", "wait 1", "click Back", "wait 5" })
                    player.Run(c);
                Assert.Equal(HomeScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                // Without true only active sources are searched, and none of them may still be
                // playing feeding_music.
                Assert.DoesNotContain(AudioManager.PoolFolder.GetComponentsInChildren<AudioSourceController>(), c => c.AudioSource.isPlaying && c.AudioClip.name == "feeding_music");
            });
        }

        // issue 20, job 3: key Mouse1 is the demo's right click, which plays its normalClick as the music
        [Fact]
        public void TestAudioSystem_right_click_plays_normalClick_as_the_music()
        {
            Play.Scene(TestAudioSystemScene.Build);
            logs.Clear();
            // Mouse1 is the demo's right click. The log must hold exactly one line, normalClick
            // played on the Music group.
            player.Run("key Mouse1");
            Assert.Equal(new[] { "[Audio] play normalClick on Music" }, logs);
        }
    }
}
