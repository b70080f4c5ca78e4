/*
 * Plays stories on the Story scene board. Play starts a story the way GameManager does, marks
 * every game word as acquired, runs an optional setUp, wins the jump stage with WinJump, and waits
 * for the board. Helpers then look up spheres and monsters under StoryManager and make contacts
 * through EngineHost.Contact, and Hit waits one second after each contact so its effect settles.
 * Assertions read the hierarchy, the saved state through TestWorld.Saved, PlayerPrefs and the
 * audio history.
 */
using System;
using System.Linq;
using Game;
using StoryGame.Game_Board;
using StoryGame.Management;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The Story game, played through the Story scene's builder.</summary>
    [Collection("Engine")]
    public class StoryTests : IDisposable
    {
        readonly string folder = TestWorld.StartGame();
        public void Dispose() { TestWorld.DeleteFolder(folder); }

        const string Env = "StoryManager/Environment/", Ui = "StoryManager/StoryCanvas/";
        /// <summary>
        /// These properties query the hierarchy on each use, because spheres and monsters are
        /// destroyed while a test runs.
        /// </summary>
        static Transform Story { get { return TestWorld.Find("StoryManager").transform; } }
        static Sphere[] Spheres { get { return Story.GetComponentsInChildren<Sphere>(); } }
        static StoryMonster[] Monsters { get { return Story.GetComponentsInChildren<StoryMonster>(); } }
        static string Text(string path) { return TestWorld.Find(path).GetComponent<TMPro.TMP_Text>().text; }
        static GameObject Brain(StoryMonster m) { return m.transform.Find("Monster/Brain").gameObject; }
        /// <summary>
        /// Only plays after index from count, so a test records History.Count before the action it
        /// checks.
        /// </summary>
        static bool Sounded(string clip, int from) { return AudioSource.History.Skip(from).Any(p => p.clip == clip); }
        static string SpriteOf(string path) { return TestWorld.Find(path).GetComponent<SpriteRenderer>().sprite.name; }
        /// <summary>
        /// Returns the first template in the named private array of ObstaclesPool; changing it in
        /// setUp, before WinJump, changes the board that gets laid out.
        /// </summary>
        static ObstaclesBoard Template(string pool) { return EngineHost.GetField<ObstaclesBoard[]>(Story.GetComponentInChildren<ObstaclesPool>(), pool)[0]; }

        /// <summary>Starts the story as the menu does, wins the jump run as its monsters and portal do
        /// (every word collected, WinJump); setUp runs before the board is laid out.</summary>
        static void Play(string story, int segment = 0, Action setUp = null)
        {
            // The boot runs first, and the player is set before StartGame. Every word is acquired
            // before WinJump, which is what winning the jump run leaves behind.
            TestWorld.Run("wait 8");
            GameManager.Instance.player = "Leo";
            GameManager.Instance.StartGame(StoryDatabase.GetStory(story), segment);
            TestWorld.Run("wait 2");
            foreach (GameWord word in StorySave.SaveState.gameWords) StorySave.SphereAquired(word);
            setUp?.Invoke();
            GameManager.Events.WinJump();
            TestWorld.Run("wait 6");
        }

        static void Hit(Sphere sphere, GameObject target) { EngineHost.Contact(sphere.gameObject, target, true); TestWorld.Run("wait 1"); }

        /// <summary>
        /// Each monster gets the first sphere whose word it accepts, hitting its brain; First
        /// throws if no sphere fits.
        /// </summary>
        static void KillAll() { foreach (StoryMonster m in Monsters) Hit(Spheres.First(s => m.WordIsCorrect(s.Word)), Brain(m)); }

        /// <summary>Feeds every sphere to a monster it doesn't fit.</summary>
        static void FeedAll() { while (Spheres.Length > 0) Hit(Spheres[0], Brain(Monsters.First(m => !m.WordIsCorrect(Spheres[0].Word)))); }

        [Fact]
        public void BoardShowsTheSegmentWithMonstersAndTheHandDropsTheSpheres()
        {
            // Dani's first segment shows "Dani" but hides the first game word, with one monster
            // per word and a progress of 0 of 2. There are two spheres per word up to 8: 3 words
            // give 6, 5 words give 8, and each word appears on some sphere.
            Play("Dani");
            string[] words = StorySave.SaveState.gameWords.Select(w => w.word).ToArray();
            string screen = TestWorld.Run("screen");
            Assert.Contains("Text: \"Dani\"", screen);
            Assert.DoesNotContain("Text: \"" + words[0] + "\"", screen);
            Assert.Equal(words.Length, Monsters.Length);
            Assert.Equal(new[] { "0", "2" }, new[] { Text(Env + "Board/ProgressBar/Current"), Text(Env + "Board/ProgressBar/Max") });
            Assert.Equal("Libro", SpriteOf(Env + "Background/Book"));
            Assert.Equal(Math.Min(2 * words.Length, 8), Spheres.Length);
            Assert.Equal(words.OrderBy(w => w), Spheres.Select(s => s.Word).Distinct().OrderBy(w => w));

            float x = Spheres[0].transform.position.x;
            TestWorld.Run("tilt 0.6 -0.25", "wait 1");
            Assert.True(Spheres[0].transform.position.x > x + 1);
        }

        [Fact]
        public void RightWordSqueezesTheMonsterWrongWordIsEatenFlavorIsSpat()
        {
            int crystals = PlayerPrefs.GetInt("Crystals");
            // Every kind of monster on the board: StaticDown, StaticUp (gives gems), Tongue.
            Play("Dani", 0, () => { for (int i = 0; i < StorySave.SaveState.gameWords.Length; i++) StorySave.SaveState.gameWords[i].monster = i % 3; });
            // From setUp, monster index i % 3 gives each kind in turn. The gem monster hit with a
            // fitting word is destroyed, shows its word, saves it as positioned, and 2 s later has
            // added one crystal to the prefs and the counter.
            StoryMonster gemMonster = Monsters.First(m => m is StaticUp);
            Word word = EngineHost.GetField<Word>(gemMonster, "monsterWord");
            Hit(Spheres.First(s => gemMonster.WordIsCorrect(s.Word)), Brain(gemMonster));
            Assert.True(gemMonster == null);
            Assert.True(word.transform.Find("Text").gameObject.activeSelf);
            Assert.Contains(TestWorld.Saved("Dani").positionedWords, p => p.word == word.GetComponentInChildren<TMPro.TMP_Text>().text);
            TestWorld.Run("wait 2");
            Assert.Equal(crystals + 1, PlayerPrefs.GetInt("Crystals"));
            Assert.Equal((crystals + 1).ToString(), Text(Ui + "Crystals/Texts/Count"));

            // A tongue monster fed a wrong word eats the sphere: one sphere word fewer is saved
            // and "EatSphere" plays.
            int spheres = Spheres.Length, sounds = AudioSource.History.Count;
            StoryMonster tongue = Monsters.First(m => m is Tongue);
            Hit(Spheres.First(s => !tongue.WordIsCorrect(s.Word)), Brain(tongue));
            Assert.Equal(spheres - 1, TestWorld.Saved("Dani").sphereWords.Length);
            Assert.True(Sounded("EatSphere", sounds));

            // A sphere carrying Flavor that hits the tongue is spat out: it lands within 3 units
            // below the Spit point and the sphere count stays as it was.
            Sphere flavored = Spheres.First(s => !tongue.WordIsCorrect(s.Word));
            flavored.gameObject.AddComponent<StoryGame.Game_Board.PowerUps.Flavor>().Load(Sprite.Create("FlavorSphere"));
            Hit(flavored, tongue.transform.Find("Monster/Tongue").gameObject);
            Assert.InRange(flavored.transform.position.y, tongue.transform.Find("Spit").position.y - 3, tongue.transform.Find("Spit").position.y);
            Assert.Equal(spheres - 1, Spheres.Length);
        }

        [Fact]
        public void MineExplodesASphereBouncyPushesAndASphereCollectsTheCrystal()
        {
            // Reglas' first segment plays board 2: a mine, a bouncy piece and a crystal (here always shown).
            Play("Reglas", 0, () => EngineHost.SetField(Template("pool2"), "crystalsChance", 100f));
            // Hitting the mine costs one saved sphere word, deactivates the mine and plays "Mine".
            string board = Env + "Board/Obstacles/Board2(Clone)/";
            int spheres = Spheres.Length, sounds = AudioSource.History.Count;
            Hit(Spheres[0], TestWorld.Find(board + "Mine"));
            Assert.Equal(spheres - 1, TestWorld.Saved("Reglas").sphereWords.Length);
            Assert.False(TestWorld.Find(board + "Mine").activeSelf);
            Assert.True(Sounded("Mine", sounds));

            // Bouncy contact with an x velocity of 3 plays "Bouncy", swaps the sprite to its hit
            // state and lowers that velocity.
            Sphere sphere = Spheres[0];
            sphere.rigidbody.velocity = new Vector3(3, 0, 0);
            EngineHost.Contact(sphere.gameObject, TestWorld.Find(board + "StaticBouncy"), true);
            Assert.True(Sounded("Bouncy", sounds));
            Assert.Equal("StaticBouncyHit", SpriteOf(board + "StaticBouncy"));
            Assert.True(sphere.rigidbody.velocity.x < 3);

            // With crystalsChance set to 100 in setUp, the crystal is present, and a sphere
            // collects it, removing it and playing "Collectible".
            Hit(sphere, TestWorld.Find(board + "Crystal"));
            Assert.Null(EngineHost.Find(board + "Crystal"));
            Assert.True(Sounded("Collectible", sounds));
        }

        [Fact]
        public void MetalShieldsFromMinesBlackHolePullsAndSwallowsSeparatorStaysOnItsRail()
        {
            // Tassie's last segment plays board 6: a black hole, a separator, a mine and pickups.
            Play("Tassie", 2);
            // The metal helper instantiates pickups from the pool6 template and steps the engine
            // until one survives.
            Transform board = TestWorld.Find(Env + "Board/Obstacles/Board6(Clone)").transform;
            GameObject template = Template("pool6").transform.Find("MetalPowerUp").gameObject;
            Func<GameObject> metal = () =>
            {
                GameObject pickup;
                do { pickup = UnityEngine.Object.Instantiate(template, board); EngineHost.Step(); } while (pickup == null); // a pickup stays one time in ten
                return pickup;
            };
            Sphere sphere = Spheres[0];
            int spheres = Spheres.Length;
            Hit(sphere, metal());
            Hit(sphere, metal()); // a second one on a metal sphere keeps it metal
            // A metal sphere sets the mine off without losing a sphere word.
            Assert.Equal(SphereType.Metal, sphere.type);
            Hit(sphere, board.Find("Mine").gameObject);
            Assert.False(board.Find("Mine").gameObject.activeSelf);
            Assert.Equal(spheres, StorySave.SaveState.sphereWords.Length);

            // Placed 1.25 units right of the hole, the sphere is scaled to 1.3 to 1.5 within 0.02
            // s and pulled leftwards. At 0.05 units it is swallowed and one saved sphere word is
            // lost.
            Transform hole = board.Find("BlackHole");
            sphere.transform.position = hole.position + Vector3.right * 1.25f;
            sphere.rigidbody.velocity = Vector3.zero;
            TestWorld.Run("touch " + EngineHost.PathOf(hole.gameObject) + " " + EngineHost.PathOf(sphere.gameObject), "wait 0.02");
            Assert.InRange(sphere.transform.localScale.x, 1.3f, 1.5f);
            Assert.True(sphere.rigidbody.velocity.x < 0);
            sphere.transform.position = hole.position + Vector3.right * 0.05f;
            TestWorld.Run("wait 0.1");
            Assert.True(sphere == null);
            Assert.Equal(spheres - 1, TestWorld.Saved("Tassie").sphereWords.Length);

            GameObject separator = board.Find("SeparatorRail/Separator").gameObject;
            string path = EngineHost.PathOf(separator);
            // Dragging the separator to pointer (1080, 960) stops it at RightLimit's x, and its X
            // position is frozen after release.
            TestWorld.Run("press " + path, "pointer 1080 960", "wait 1", "release " + path);
            Assert.Equal(board.Find("SeparatorRail/RightLimit").position.x, separator.transform.position.x);
            Assert.True((separator.GetComponent<Rigidbody>().constraints & RigidbodyConstraints.FreezePositionX) != 0);
        }

        [Fact]
        public void RetryCountsATryAndBringsTheMinesBackThenContinueSavesTwoStars()
        {
            Play("Reglas");
            GameObject mine = TestWorld.Find(Env + "Board/Obstacles/Board2(Clone)/Mine");
            int sounds = AudioSource.History.Count;
            // One sphere lost to the mine and the rest fed to monsters that reject them lose the
            // segment, showing Retry and playing "LoseSegment".
            Hit(Spheres[0], mine);
            FeedAll();
            Assert.True(TestWorld.Find(Ui + "Retry").activeSelf);
            Assert.True(Sounded("LoseSegment", sounds));

            // Retry reactivates the mine, counts a second try and drops a full set of spheres
            // again.
            TestWorld.Run("tap " + Ui + "Retry", "wait 4");
            Assert.True(mine.activeSelf);
            Assert.Equal(2, StoryManager.Instance.tries);
            Assert.Equal(Math.Min(2 * StorySave.SaveState.gameWords.Length, 8), Spheres.Length);
            KillAll();
            // Winning on try 2 gives 2 stars, matching the tries table in SaveRulesTests; Continue
            // clears every sphere-tagged object and saves [2].
            TestWorld.Run("tap " + Ui + "Continue", "wait 2");
            Assert.DoesNotContain(Story.GetComponentsInChildren<Transform>(), t => t.tag == "Sphere");
            string stars = Ui + "CompletedSegment/Stars/Star";
            Assert.True(TestWorld.Find(stars + "2").activeSelf);
            Assert.False(TestWorld.Find(stars + "3").activeSelf);
            Assert.Equal(new[] { 2 }, TestWorld.Saved("Reglas").stars);

            // Next moves the save to segment 1 with a jump run, and cannot be pressed twice; the
            // new run builds three platform blocks.
            TestWorld.Run("tap " + Ui + "CompletedSegment/Next", "wait 2");
            Assert.Contains("can't be pressed", TestWorld.Run("tap " + Ui + "CompletedSegment/Next"));
            Assert.Equal(1, TestWorld.Saved("Reglas").currentSegment);
            Assert.True(TestWorld.Saved("Reglas").jumpGame);
            TestWorld.Run("wait 3");
            Assert.Equal(3, TestWorld.Find("Platforms/Blocks").transform.childCount);
        }

        [Fact]
        public void LastSegmentCompletesTheStoryAndTheMenuShowsItsStarsAndReadButton()
        {
            // The shelf is opened first so the test sees Dani not yet completed before its last
            // segment is played.
            PlayerPrefsX.SetBool("MiniTutorial", true);
            TestWorld.Run("wait 8", "tap Canvas/Title/Container/BottomBar/StoriesButton", "wait 1");
            Assert.False(TestWorld.Find("Canvas/Stories/Books/Dani/Completed").activeSelf);
            Play("Dani", 1);
            KillAll();
            TestWorld.Run("tap " + Ui + "Continue", "wait 1", "tap " + Ui + "CompletedSegment/Next", "wait 3");
            // Finishing on the first try completes the story, unlocks up to Section.Reglas and
            // shows 3 stars.
            Assert.True(TestWorld.Saved("Dani").storyCompleted);
            Assert.Equal((int)Interfaces.V2.Section.Reglas, PlayerPrefs.GetInt("MaxAllowedSection"));
            Assert.True(TestWorld.Find(Ui + "StoryFinished/WinPanel/Stars/Star3").activeSelf);

            // Home destroys StoryManager; the shelf then marks Dani completed, and its pop-up
            // shows 3 stars and a Read button.
            TestWorld.Run("tap " + Ui + "StoryFinished/WinPanel/Home", "wait 6");
            Assert.Null(EngineHost.Find("StoryManager"));
            Assert.True(TestWorld.Find("Canvas/Stories/Books/Dani/Completed").activeSelf);
            TestWorld.Run("tap Canvas/Stories/Books/Dani");
            Assert.True(TestWorld.Find("BookPopUp(Clone)/Stars/Star3").activeSelf);
            Assert.True(TestWorld.Find("BookPopUp(Clone)/Read").activeSelf);
        }

        [Fact]
        public void BoardLightsItsStoryDecorationsByProgressAndTheyAnswerInput()
        {
            // On segment 1 the Dani decorations are lit: the sprite is fully opaque and Jiggable
            // has been triggered. A tap triggers Pressed then Clicked, and holding the horizontal
            // axis carries the sprite to RightLimit.
            Play("Dani", 1);
            string pool = Env + "Board/AnimationBoard/Dani/";
            Assert.Equal(1f, TestWorld.Find(pool + "VerticalMovable/Sprite").GetComponent<SpriteRenderer>().color.a);
            Assert.Contains("Activate", TestWorld.Find(pool + "Jiggable").GetComponent<Animator>().triggered);
            TestWorld.Run("tap " + pool + "Clickable");
            Assert.Equal(new[] { "Pressed", "Clicked" }, TestWorld.Find(pool + "Clickable").GetComponent<Animator>().triggered);
            TestWorld.Run("axis Horizontal 1", "wait 2");
            Assert.Equal(TestWorld.Find(pool + "HorizontalMovable/RightLimit").transform.position, TestWorld.Find(pool + "HorizontalMovable/Sprite").transform.position);
        }

        [Fact]
        public void ResetRestartsTheSegmentWithANewJumpRun()
        {
            Play("Dani");
            KillAll();
            // Reset after a won segment hides the board environment and restarts segment 0 with
            // freshly drawn game words.
            TestWorld.Run("tap " + Ui + "Continue", "wait 1", "tap " + Ui + "CompletedSegment/Reset", "wait 4");
            Assert.False(TestWorld.Find(Env.TrimEnd('/')).activeSelf);
            Assert.Equal(0, StorySave.SaveState.currentSegment);
            Assert.NotEmpty(StorySave.SaveState.gameWords);
        }
    }
}
