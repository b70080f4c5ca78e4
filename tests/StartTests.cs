/*
 * Checks the boot sequence and a standalone rotating example. Each test gets a game folder from
 * StartGame, which Dispose deletes. The second test writes prefs and then starts Example.Host
 * again on the same folder, so the values are read at start.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class StartTests : IDisposable
    {
        readonly string folder = TestWorld.StartGame();
        public void Dispose() { TestWorld.DeleteFolder(folder); }

        [Fact]
        public void StartShowsTheSplashThenTheTitleWithItsMusic()
        {
            // After one second the Game scene is loaded, the studio logo's sound and gif are
            // playing, and the title is still hidden.
            TestWorld.Run("wait 1");
            Assert.True(SceneManager.GetSceneByName("Game").isLoaded);
            Assert.Equal("StudioLogo", AudioSource.History[0].clip);
            Assert.True(TestWorld.Find("Canvas/Splash/FirstLogos/StudioGif").GetComponent<OldMoatGames.AnimatedGifPlayer>().IsPlaying);
            Assert.False(TestWorld.Find("Canvas/Title").activeSelf);

            // By eight seconds in all, the three clips have played in order, the title music
            // loops, the splash is off, and the counter shows 0 with no saved crystals.
            TestWorld.Run("wait 7");
            Assert.Equal(new[] { "StudioLogo", "PublisherLogo", "BrinCuentos" }, AudioSource.History.Select(p => p.clip).ToArray());
            Assert.True(AudioSource.History[2].loop);
            Assert.False(TestWorld.Find("Canvas/Splash").activeSelf);
            Assert.True(TestWorld.Find("Canvas/Title").activeSelf);
            Assert.Equal("0", TestWorld.Find("Canvas/Crystals/Texts/Count").GetComponent<TMPro.TextMeshProUGUI>().text);
        }

        [Fact]
        public void StartReadsTheSavedTutorialFlagAndCrystals()
        {
            PlayerPrefs.SetInt("Crystals", 7);
            PlayerPrefsX.SetBool("Tutorial", true);
            Example.Host.Start(folder);
            TestWorld.Run("wait 8");
            Assert.True(App.AppManager.Instance.IsTutorialFinished);
            Assert.Equal("7", TestWorld.Find("Canvas/Crystals/Texts/Count").GetComponent<TMPro.TextMeshProUGUI>().text);
        }

        [Fact]
        public void MeshRendererExampleTurnsBackAndForth()
        {
            GameObject mesh = new GameObject("Mesh");
            mesh.AddComponent<MeshRendererExample>();
            float max = 0;
            bool turnedBack = false;
            // Over 800 frames the test tracks the largest y component of the rotation quaternion
            // (not an angle). turnedBack is set once y falls after passing 0.8, and the peak must
            // stay within 0.8 to 0.82.
            for (int i = 0; i < 800; i++)
            {
                float before = mesh.transform.rotation.y;
                EngineHost.Step();
                float after = mesh.transform.rotation.y;
                max = Math.Max(max, after);
                if (max > 0.8f && after < before) turnedBack = true;
            }
            Assert.True(turnedBack);
            Assert.InRange(max, 0.8f, 0.82f);
        }
    }
}
