/*
 * Drives the started game through host commands and direct calls to check the tutorial story, the
 * debug start options and the story reset. Each test instance gets a fresh game on its own
 * temporary folder from the field initializer, and Dispose deletes that folder. The "Engine"
 * collection keeps these tests from running in parallel on the shared engine. Time passes only
 * through "wait" commands in TestWorld.Run, which also throws if any script threw. Results are
 * read from scene objects, PlayerPrefs and the save file on disk.
 */
using System;
using System.Linq;
using Game;
using StoryGame.Game_Board;
using StoryGame.Management;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>The tutorial story, and the debug start and resets.</summary>
    [Collection("Engine")]
    public class TutorialDebugTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so every test starts from the boot scene on a new
        /// folder.
        /// </summary>
        readonly string folder = TestWorld.StartGame();
        public void Dispose() { TestWorld.DeleteFolder(folder); }

        const string Ui = "StoryManager/StoryCanvas/";

        /// <summary>Wins the jump run as its monsters and portal do, then squeezes every monster with
        /// its word and continues.</summary>
        static void PlaySegment()
        {
            // Collects every word in the save before the win, the state a completed run leaves
            // behind.
            foreach (GameWord word in StorySave.SaveState.gameWords) StorySave.SphereAquired(word);
            GameManager.Events.WinJump();
            TestWorld.Run("wait 6");
            Transform story = TestWorld.Find("StoryManager").transform;
            foreach (StoryMonster m in story.GetComponentsInChildren<StoryMonster>())
            {
                // First throws when no sphere matches the monster's word, which fails the test at
                // that monster.
                Sphere sphere = story.GetComponentsInChildren<Sphere>().First(s => m.WordIsCorrect(s.Word));
                EngineHost.Contact(sphere.gameObject, m.transform.Find("Monster/Brain").gameObject, true);
                TestWorld.Run("wait 1");
            }
            // Continue, then Next on the completed-segment panel, with waits so each panel can
            // appear.
            TestWorld.Run("tap " + Ui + "Continue", "wait 1", "tap " + Ui + "CompletedSegment/Next", "wait 3");
        }

        /// <summary>The Game scene as the inspector would leave it with these fields set.</summary>
        static void GameSceneWith(params object[] fields)
        {
            // Replaces the Game scene builder. The fields are applied after Build, so they
            // override the built values. They come as name and value pairs, for example
            // "gameDebug", true. The change takes effect the next time the Game scene loads.
            EngineHost.RegisterScene("Game", () =>
            {
                Example.GameScene.Build();
                Example.Build.Set(EngineHost.Find("GameManager").GetComponent<GameManager>(), fields);
            });
        }

        [Fact]
        public void TutorialPlaysWithItsBlocksBoardAndHintsThenSetsTheFlags()
        {
            PlayerPrefsX.SetBool("MiniTutorial", true);
            TestWorld.Run("wait 8", "tap Canvas/Title/Container/BottomBar/StoriesButton", "wait 1",
                "tap Canvas/Stories/Books/Tutorial", "tap BookPopUp(Clone)/Leo", "tap BookPopUp(Clone)/Play", "wait 3");
            Assert.True(GameManager.Instance.PlayingTutorial);
            // The tutorial board holds exactly these four blocks, in this order.
            Assert.Equal(new[] { "StartBlock(Clone)", "NormalBlockA(Clone)", "MonsterBlockA(Clone)", "PortalBlock(Clone)" },
                TestWorld.Find("Platforms/Blocks").transform.Cast<Transform>().Select(t => t.name).ToArray());
            Assert.True(TestWorld.Find("JumpCanvas/JumpTutorial/Tilt").activeInHierarchy);

            foreach (GameWord word in StorySave.SaveState.gameWords) StorySave.SphereAquired(word);
            GameManager.Events.WinJump();
            TestWorld.Run("wait 4");
            string separator = "StoryManager/Environment/Board/Obstacles/TutorialBoard(Clone)/SeparatorRail/Separator";
            GameObject hand = TestWorld.Find(Ui + "StoryTutorial/HelpHand/Hand");
            Assert.True(TestWorld.Find(Ui + "StoryTutorial/Tilt").activeInHierarchy);
            // The help hand is still hidden four seconds after the win and shows after two more.
            Assert.False(hand.activeSelf);
            TestWorld.Run("wait 2");
            Assert.True(hand.activeSelf);
            // Dragging the separator to the pointer position hides the hand again. The Tutorial
            // flag stays false until the whole story ends.
            TestWorld.Run("press " + separator, "pointer 1080 960", "wait 0.5", "release " + separator);
            Assert.False(hand.activeSelf);
            Assert.False(PlayerPrefsX.GetBool("Tutorial"));

            PlaySegment();
            TestWorld.Run("wait 3");
            // After the first segment, the board again holds four blocks.
            Assert.Equal(4, TestWorld.Find("Platforms/Blocks").transform.childCount);
            PlaySegment();
            TestWorld.Run("tap " + Ui + "StoryFinished/WinPanel/Home", "wait 6");
            Assert.True(PlayerPrefsX.GetBool("Tutorial"));
            Assert.True(PlayerPrefsX.GetBool("StoryTutorialCrystals"));
            // Finishing the tutorial raises the allowed section to Dani.
            Assert.Equal((int)Interfaces.V2.Section.Dani, PlayerPrefs.GetInt("MaxAllowedSection"));
            Assert.True(TestWorld.Find("Canvas/Stories/Books/Tutorial/Completed").activeSelf);
        }

        [Fact]
        public void DebugStartShowsTheDebugUiAndItsResetErasesEverythingAndReloads()
        {
            GameSceneWith("gameDebug", true, "bookName", "Reglas", "debugSegment", 1);
            // Set here so that the reset below can be seen erasing the key.
            PlayerPrefsX.SetBool("MiniTutorial", true);
            TestWorld.Run("wait 3");
            Assert.True(TestWorld.Find("GameCanvas/DebugUI").activeSelf);
            Assert.Equal(1, TestWorld.Saved("Reglas").currentSegment);
            Assert.True(SceneManager.GetSceneByName("Jump").isLoaded);

            TestWorld.Run("tap GameCanvas/DebugUI/Reset", "wait 0.1");
            Assert.False(PlayerPrefs.HasKey("MiniTutorial"));
            TestWorld.Run("wait 4");
            Assert.True(SceneManager.GetSceneByName("Jump").isLoaded && SceneManager.GetSceneByName("Story").isLoaded);
            // Either player prefab counts as a reloaded jump game.
            Assert.NotNull(EngineHost.Find("JumpGame/Tester(Clone)") ?? EngineHost.Find("JumpGame/Leonor(Clone)"));
        }

        [Fact]
        public void JumpDebugModeSkipsTheBoardAndStoryDebugModeSkipsTheRun()
        {
            GameSceneWith("jumpDebugMode", true);
            TestWorld.Run("wait 8");
            // The player must be set before StartGame.
            GameManager.Instance.player = "Leo";
            GameManager.Instance.StartGame(StoryDatabase.GetStory("Dani"), 0);
            TestWorld.Run("wait 3");
            GameManager.Events.WinJump();
            TestWorld.Run("wait 2");
            // With jump debug mode, winning the run moves the save from segment 0 to 1 without
            // spawning any monster.
            Assert.Equal(1, TestWorld.Saved("Dani").currentSegment);
            Assert.Empty(TestWorld.Find("StoryManager").GetComponentsInChildren<StoryMonster>());

            // Starts the program again on the same folder before the story debug scene is
            // registered.
            Example.Host.Start(folder);
            GameSceneWith("storyDebugMode", true);
            TestWorld.Run("wait 8");
            GameManager.Instance.StartGame(StoryDatabase.GetStory("Dani"), 0);
            TestWorld.Run("wait 6");
            Assert.NotEmpty(TestWorld.Find("StoryManager").GetComponentsInChildren<StoryMonster>());
        }

        [Fact]
        public void ResetStoryRewindsToTheFirstSegmentAndReloadsTheGameScene()
        {
            TestWorld.Run("wait 8");
            GameManager.Instance.player = "Leo";
            GameManager.Instance.StartGame(StoryDatabase.GetStory("Dani"), 1);
            TestWorld.Run("wait 3");
            GameManager before = GameManager.Instance;
            // The rewind reaches the save on disk at once, before any wait.
            StoryEvents.ResetStory();
            Assert.Equal(0, TestWorld.Saved("Dani").currentSegment);
            TestWorld.Run("wait 1");
            Assert.True(SceneManager.GetSceneByName("Game").isLoaded);
            // After the reload, Unity's null check reports the old manager as destroyed while a
            // new instance exists.
            Assert.True(before == null && GameManager.Instance != null);
        }
    }
}
