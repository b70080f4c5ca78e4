using System;
using System.Linq;
using Game;
using Jump.Monsters;
using Jump.Platforms;
using Jump.Platforms.Pools;
using Jump.Player;
using StoryGame.Management;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Tests.TestWorld;

namespace Tests
{
    [Collection("Engine")]
    public class JumpTests : IDisposable
    {
        /// <summary>
        /// Worked out, T is "touch JumpGame/Leo(Clone)" and Land is "touch JumpGame/Leo(Clone)
        /// Environment/Floor". With "/Body" and E appended, T + "/Body" + E + part touches the
        /// player's Body child to a placed block's part, such as
        /// "Environment/MonsterBlockA(Clone)/StaticMonster/Body".
        /// </summary>
        const string P = "JumpGame/Leo(Clone)", T = "touch " + P, Land = T + " Environment/Floor", E = " Environment/";
        /// <summary>
        /// xUnit builds a new instance for every test, so StartGame runs before each one and the
        /// folder it returns is the one Dispose deletes.
        /// </summary>
        readonly string folder = StartGame();
        /// <summary>
        /// The scale is restored here because the pause test sets Time.timeScale to 0, and a
        /// stopped clock would carry into the next test.
        /// </summary>
        public void Dispose() { Time.timeScale = 1; DeleteFolder(folder); }

        /// <summary>After the splash, what the character selection's callback does: the player, then StartGame.</summary>
        static void Play(string story, int segment, string player = "Leo")
        {
            Run("wait 8");
            GameManager.Instance.player = player;
            GameManager.Instance.StartGame(StoryGame.Management.StoryDatabase.GetStory(story), segment);
        }

        /// <summary>
        /// This resolves only Leo's clone through P, so a run started with another character, as in
        /// the Leonor test, has to be found by its own path.
        /// </summary>
        static PlayerController Player { get { return Find(P).GetComponent<PlayerController>(); } }
        static bool Active(string path) { return Find(path).activeSelf; }
        /// <summary>
        /// Returns the full path of the first T under parent. This lets a test touch a platform or
        /// monster whose clone name isn't known ahead; it throws when there is none.
        /// </summary>
        static string Path<T>(string parent = "Platforms/Blocks") where T : Component { return EngineHost.PathOf(Find(parent).GetComponentsInChildren<T>()[0].gameObject); }
        /// <summary>
        /// Lists the clip of every history entry in play order, looped or not. The music checks
        /// instead take the last entry whose loop is set.
        /// </summary>
        static string[] Sounds() { return AudioSource.History.Select(p => p.clip).ToArray(); }

        /// <summary>Lands the falling player, once a second (climbing) or every 1.8 s (in place).</summary>
        static string Bounce(int times, string every = "1")
        {
            string output = "";
            // Each pass is a floor touch followed by a wait, so Bounce(3) costs three seconds. The
            // outputs are joined so a caller can search all sound lines at once.
            for (int i = 0; i < times; i++) output += Run(Land, "wait " + every);
            return output;
        }

        /// <summary>A copy of a level-6 block in front of the camera, as the manager stacks them.</summary>
        static void Place(string block)
        {
            // Takes the manager's level6 pool through EngineHost.GetField and picks the first
            // block with that name from its normal, monster and power lists. First throws if no
            // block has the name.
            BlocksPool pool = EngineHost.GetField<BlocksPool>(Find("Platforms").GetComponent<PlatformBlocksPool>(), "level6");
            // The copy sits at x 0, five units below the camera's y, and is parented to
            // Environment rather than Platforms/Blocks. That is why the tests reach placed blocks
            // through Environment paths.
            UnityEngine.Object.Instantiate(pool.normal.Concat(pool.monsters).Concat(pool.power).First(b => b.name == block),
                new Vector3(0, Find("Main Camera").transform.position.y - 5, 0), Quaternion.identity, Find("Environment").transform)
                .Initialize(Find("Platforms").GetComponent<PlatformBlocksManager>(), Jump.Backgrounds.BackgroundSection.Middle, false);
        }

        /// <summary>Climbs until a monster is in the blocks, then stomps it.</summary>
        static string Stomp()
        {
            string output = "";
            // Stops at 12 climbs or as soon as a MonsterBrain exists under Platforms/Blocks. If
            // none appears, Path throws on the next line.
            for (int i = 0; i < 12 && Find("Platforms/Blocks").GetComponentsInChildren<MonsterBrain>().Length == 0; i++) output += Bounce(1);
            return output + Run(T + " " + Path<MonsterBrain>(), "wait 1.2");
        }

        [Fact]
        public void StartingAStoryLoadsItsSaveShowsTheLoadingScreenThenTheRunWithItsMusic()
        {
            Play("Dani", 7, "Leonor");
            Run("wait 0.5");
            Assert.Equal("Dani", TestWorld.Saved("Dani").currentStory);
            // Segment 7 was requested, yet the save state is expected to read 1 half a second
            // later.
            Assert.Equal(1, StorySave.SaveState.currentSegment);
            Assert.All(StorySave.SaveState.gameWords, w => Assert.Contains(w.word, new[] { "huevo", "sale", "canta", "volar" }));
            // The loading panel shows the portrait of the chosen character only. The character's
            // clone is not yet spawned while the panel is up.
            Assert.True(Active("Overlay/Loading/Panel/Leonor") && !Active("Overlay/Loading/Panel/Leo"));
            Assert.Null(EngineHost.Find("JumpGame/Leonor(Clone)"));

            // At three seconds in all, the panel is gone, the jungle music is the last looped clip
            // and Leonor's clone exists.
            Run("wait 2.5");
            Assert.False(Active("Overlay/Loading/Panel"));
            Assert.Equal("Jungle", AudioSource.History.Last(p => p.loop).clip);
            Assert.NotNull(Find("JumpGame/Leonor(Clone)"));
        }

        [Fact]
        public void TheRunMovesJumpsClimbsAndStacksBlocksWithTheirBackgrounds()
        {
            Play("Dani", 0);
            Run("wait 3", Land);
            Assert.Equal(0f, Player.transform.position.x);
            // A tilt of 0.5 held for 0.5 s must bring x from 0 to 2.5 within two decimals, with
            // the sprite unflipped. The opposite tilt then has 0.6 s to reach -2.5, and the sprite
            // flips to face left.
            Run("tilt 0.5 0", "wait 0.5");
            Assert.Equal(2.5f, Player.transform.position.x, 2);
            Assert.False(Player.spriteRenderer.flipX);
            Run("tilt -0.5 0", "wait 0.6");
            Assert.Equal(-2.5f, Player.transform.position.x, 2);
            Assert.True(Player.spriteRenderer.flipX);
            Assert.Equal("JungleStart", Find("Platforms/Blocks/StartBlock(Clone)/Background").GetComponent<SpriteRenderer>().sprite.name);
            // A new run holds three blocks. After three one-second climbs a fourth is stacked, and
            // the start block is deactivated rather than destroyed, since Active still finds it.
            Assert.Equal(3, Find("Platforms/Blocks").transform.childCount);
            Transform parallax = Find("Parallax/Repeat").transform.GetChild(0);
            float parallaxY = parallax.position.y;

            Run(T + " Platforms/Blocks/StartBlock(Clone)/Static");
            // Touching the start block's static platform sets the upward velocity to exactly 10.
            Assert.Equal(10f, Player.rigidbody.velocity.y);
            Bounce(3);
            Assert.True(Find("Main Camera").transform.position.y > 10);
            Assert.False(Active("Platforms/Blocks/StartBlock(Clone)"));
            Assert.Equal(4, Find("Platforms/Blocks").transform.childCount);
            Assert.True(parallax.position.y > parallaxY);
        }

        [Fact]
        public void PlatformsMoveChangeFadeBreakAndExplode()
        {
            Play("Tassie", 0);
            Run("wait 3");
            Place("NormalBlockA");
            Place("NormalBlockB");
            Place("NormalBlockC");
            Run("wait 0.1");
            // Each path is the first platform of that kind under Environment, so the three placed
            // blocks between them must supply a moving, a changing, a fake and an explosive
            // platform.
            string mobileX = Path<Mobile_X>("Environment"), changing = Path<Changing_X>("Environment"), fake = Path<False>("Environment"), explosive = Path<Explosive>("Environment");
            float x = Find(mobileX).transform.position.x, changingX = Find(changing).transform.position.x;
            Run(T + " " + changing, "wait 1.8");
            Assert.NotEqual(changingX, Find(changing).transform.position.x);
            Assert.NotEqual(x, Find(mobileX).transform.position.x);

            // The start block's cloud plays its sound, fades to alpha 0 and spawns a CloudPoof at
            // the root.
            Assert.Contains("(sound) Cloud", Run(T + " Platforms/Blocks/StartBlock(Clone)/Cloud", "wait 1.8"));
            Assert.Equal(0f, Find("Platforms/Blocks/StartBlock(Clone)/Cloud").GetComponent<SpriteRenderer>().color.a);
            Assert.NotNull(Find("CloudPoof(Clone)"));

            // Touching the fake platform then the floor removes the fake one; EngineHost.Find is
            // used wherever an object is expected to be gone. The explosive platform's Explosion
            // child becomes active, and touching it with the Body defeats the player.
            Run(T + " " + fake, Land, "wait 1.8");
            Assert.Null(EngineHost.Find(fake));
            Assert.True(Active(explosive + "/Explosion"));
            Assert.Contains("Fake", Sounds());
            Assert.Contains("Explosion", Sounds());
            Run(T + "/Body " + explosive + "/Explosion");
            Assert.True(Player.defeated);
        }

        [Theory]
        [InlineData("NormalBlockB(Clone)/Fire/Flames", "", "Burn")]
        [InlineData("NormalBlockC(Clone)/Ice/IceSpikes", "/Body", "Freeze")]
        public void FlamesBurnAndIceSpikesFreeze(string hazard, string part, string sound)
        {
            Play("Tassie", 0);
            Run("wait 3");
            Place("NormalBlockB");
            Place("NormalBlockC");
            // Two bounces of 1.8 s come first, so the hazard sound must not have played before the
            // touch.
            Bounce(2, "1.8");
            Assert.DoesNotContain(sound, Sounds());
            Run(T + part + E + hazard);
            Assert.True(Player.defeated);
            Assert.Contains(sound, Sounds());
            Assert.Equal(sound == "Freeze", Active(P + "/FrozenSprite"));
        }

        [Fact]
        public void StompedMonstersFreeWordsToTheHudAndSaveThemThenGiveCrystals()
        {
            Play("Dani", 1);
            Run("wait 3");
            // Two stomps and two more seconds must free exactly three words. The HUD spheres, the
            // save state and the saved sphereWords must hold the same words, compared after
            // sorting because their order is not checked.
            Assert.Contains("(sound) Stomp", Stomp() + Stomp() + Run("wait 2"));
            string[] words = StorySave.SaveState.gameWords.Select(w => w.word).OrderBy(w => w).ToArray();
            Assert.Equal(3, words.Length);
            Assert.Equal(words, Find("Main Camera/HUD/Spheres").GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).OrderBy(w => w));
            Assert.Equal(words, TestWorld.Saved("Dani").sphereWords.Select(w => w.word).OrderBy(w => w));
            // Freeing the words gives one crystal, both in PlayerPrefs and on the crystal counter.
            Assert.Equal(1, PlayerPrefs.GetInt("Crystals"));
            Assert.Equal("1", Find("Main Camera/CrystalHUD/Crystals/Texts/Count").GetComponent<TMPro.TextMeshProUGUI>().text);
        }

        [Theory]
        [InlineData("MonsterBlockA(Clone)/StaticMonster/Body", "0.1")]
        [InlineData("MonsterBlockA(Clone)/StaticMonster/Mouth", "1.3")]
        [InlineData("MonsterBlockB(Clone)/TongueMonster/Tongue", "0.1")]
        public void BodiesAndTonguesKnockOutMouthsEatAndSpitMobileMonstersMove(string part, string spitTime)
        {
            Play("Dani", 0);
            Run("wait 3");
            Place("MonsterBlockA");
            Place("MonsterBlockB");
            Transform mobileX = Find("Environment/MonsterBlockA(Clone)/MobileXMonster").transform, mobileY = Find("Environment/MonsterBlockB(Clone)/MobileYMonster").transform;
            Vector3 x = mobileX.position, y = mobileY.position;
            if (part.EndsWith("Tongue"))
            {
                // In the tongue case, the tongue is hidden after one slow bounce and shows again
                // after a landing plus 0.5 s. By then the X monster has moved left with a negative
                // x scale, and the Y monster has moved up.
                Bounce(1, "1.8");
                Assert.False(Active("Environment/" + part));
                Run(Land, "wait 0.5");
                Assert.True(Active("Environment/" + part));
                Assert.True(mobileX.position.x < x.x && mobileX.localScale.x < 0 && mobileY.position.y > y.y);
            }
            Run("wait 0.1", T + "/Body" + E + part, "wait 0.5");
            // The player stays active unless a mouth took it; one second after defeat the
            // LoseBlock appears.
            Assert.Equal(!part.EndsWith("Mouth"), Active(P));
            Run("wait " + spitTime);
            Assert.True(Player.defeated && Active(P + "/KnockOutStars"));
            Run("wait 1");
            Assert.True(Active("Environment/LoseBlock"));
        }

        [Fact]
        public void MushroomStarAndKaiokenFromTheirPickups()
        {
            Play("Dani", 0);
            Run("wait 3");
            Place("PowerBlock");
            Place("MonsterBlockA");
            string pickups = E + "PowerBlock(Clone)/";
            Run("wait 0.1", T + "/Body" + pickups + "Mushroom", "wait 1");
            Assert.True(Player.giant && Player.invincible);
            // Giant and invincible must both end after 5 × 1.8 + 1 = 10 s of bouncing, counted
            // after the one-second wait at pickup.
            Bounce(5, "1.8");
            Bounce(1);
            Assert.False(Player.giant || Player.invincible);

            Run(T + "/Body" + pickups + "Star", Land, "wait 0.1");
            Assert.True(Player.invincible && Player.aura.activeSelf);
            Assert.Equal("Star", AudioSource.History.Last(p => p.loop).clip);
            // While the star is active, touching a monster's body removes the monster instead of
            // defeating the player. Four slow bounces (7.2 s) later, the invincibility and the
            // aura are gone.
            Run(T + "/Body" + E + "MonsterBlockA(Clone)/StaticMonster/Body", "wait 1.1");
            Assert.Null(EngineHost.Find("Environment/MonsterBlockA(Clone)/StaticMonster"));
            Bounce(4, "1.8");
            Assert.False(Player.invincible || Player.aura.activeSelf);

            float height = Player.transform.position.y;
            Run(T + "/Body" + pickups + "Kaioken", "wait 1");
            // Kaioken must lift the player more than 20 units within one second, and its
            // invincibility must end within 1.5 s more.
            Assert.True(Player.invincible && Player.transform.position.y > height + 20);
            Run("wait 1.5");
            Assert.False(Player.invincible);
        }

        [Fact]
        public void AllWordsBringThePortalWhichWinsTheRunAndLoadsTheStory()
        {
            Play("Dani", 0);
            Run("wait 3");
            Stomp(); Stomp();
            // Climbs up to 12 times after the two stomps until the portal block is stacked, with
            // the jungle end background and sky.
            for (int i = 0; i < 12 && EngineHost.Find("Platforms/Blocks/PortalBlock(Clone)") == null; i++) Bounce(1);
            Assert.Equal("JungleEnd", Find("Platforms/Blocks/PortalBlock(Clone)/Background").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("JungleSky", Find("Parallax/End").GetComponentInChildren<SpriteRenderer>().sprite.name);
            // The save marks the jump game while the portal waits. Grabbing it clears the mark,
            // and the Story load must be reported between 1.4 and 1.6 s after the grab.
            Assert.True(TestWorld.Saved("Dani").jumpGame);

            Assert.Contains("(sound) GrabBook", Run(T + "/Body Platforms/Blocks/PortalBlock(Clone)/Portal"));
            Assert.False(TestWorld.Saved("Dani").jumpGame);
            Assert.DoesNotContain("Loaded + Story", Run("wait 1.4"));
            Assert.Contains("Loaded + Story", Run("wait 0.2"));
        }

        [Fact]
        public void FallingOffShowsTheLosePanelAndRetryReloadsTheRun()
        {
            Play("Dani", 1);
            // With no landing, 4.5 s of falling plays the Falling sound, brings up the LoseBlock
            // and hides the pause button. Landing on the LoseBlock then opens the lose panel.
            Assert.Contains("(sound) Falling", Run("wait 4.5"));
            Assert.True(Active("Environment/LoseBlock") && !Active("JumpCanvas/PauseButton"));
            Assert.Contains("(sound) Landing", Run(T + " Environment/LoseBlock", "wait 0.5"));
            Assert.True(Active("JumpCanvas/LosePanel"));

            // Retry shows the loading panel after one second and a fresh run two seconds later,
            // with the saved segment still 1.
            Run("tap JumpCanvas/LosePanel/Retry", "wait 1");
            Assert.True(Active("Overlay/Loading/Panel"));
            Run("wait 2");
            Assert.False(Player.defeated || Active("Environment/LoseBlock"));
            Assert.Equal(1, TestWorld.Saved("Dani").currentSegment);
        }

        [Fact]
        public void PauseStopsTimeShowsTheMenuAndItsSettingsThenGoesHome()
        {
            // Music is set to 0 before the run, so the settings panel must open with the Music Off
            // icon.
            AudioManager.SetMusicVolume(0f, true);
            Play("Dani", 0);
            Run("wait 3", "tap JumpCanvas/PauseButton", "wait 1");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Active("JumpCanvas/PauseMenu"));
            float height = Player.transform.position.y;
            Run("tap JumpCanvas/PauseMenu/Settings", "wait 0.1");
            // With Time.timeScale at 0 the player's height must not change over the 0.1 s wait.
            Assert.Equal(height, Player.transform.position.y);
            Assert.Equal("Music Off", Find("JumpCanvas/SettingsPanel/Music/Icon").GetComponent<Image>().sprite.name);
            // Sliding the FX slider to 0 sets the sound volume to 0 and switches its icon to FX
            // Off.
            Run("slide JumpCanvas/SettingsPanel/FX/Slider 0", "tap JumpCanvas/SettingsPanel/Close");
            Assert.Equal(0f, AudioManager.SoundVolume);
            Assert.Equal("FX Off", Find("JumpCanvas/SettingsPanel/FX/Icon").GetComponent<Image>().sprite.name);

            Run("tap JumpCanvas/PauseMenu/Play", "wait 0.2");
            Assert.Equal(1, Time.timeScale);
            Assert.False(Active("JumpCanvas/PauseMenu"));
            // Home is tapped straight after pausing. Five seconds later the Jump scene is
            // unloaded, the main Canvas is active and the home music loops.
            Run("tap JumpCanvas/PauseButton", "tap JumpCanvas/PauseMenu/Home", "wait 5");
            Assert.False(SceneManager.GetSceneByName("Jump").isLoaded);
            Assert.True(Active("Canvas"));
            Assert.Equal("BrinCuentos", AudioSource.History.Last(p => p.loop).clip);
        }
    }
}
