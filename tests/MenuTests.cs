/*
 * Drives the title screen, settings, store, book sections, comic, segment pages, story shelf and
 * reader through scripted TestWorld commands such as "tap", "wait", "tilt", "touch" and "slide".
 * It asserts on the scene hierarchy, PlayerPrefs and the recorded audio history. Each test gets
 * its own folder from TestWorld.StartGame, and Dispose deletes it. Most tests call Restart first
 * so the title opens past the mini-tutorial with a chosen section unlocked. Completed writes a
 * finished story save, and it must run before Restart so the menus read that save when they are
 * built.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Game;
using StoryGame.Management;
using Xunit;

namespace Tests
{
    /// <summary>The title and book menus, played through the boot scene's builders.</summary>
    [Collection("Engine")]
    public class MenuTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this initializer gives every test a fresh
        /// game folder.
        /// </summary>
        readonly string folder = TestWorld.StartGame();
        public void Dispose() { TestWorld.DeleteFolder(folder); }

        /// <summary>
        /// The constants that end in a slash are prefixes that child names are appended to;
        /// Page.TrimEnd('/') and similar calls turn them back into the parent's own path.
        /// </summary>
        const string Title = "Canvas/Title", Playground = "Canvas/Title/Container/Playground/", Play = "Canvas/Title/Container/PlayButton/Button",
            Bar = "Canvas/Title/Container/BottomBar/", Book = "Canvas/Book/", Page = "Canvas/Book/Pages/", PopUp = "BookPopUp(Clone)/",
            Shelf = "Canvas/Stories/Books/", Hud = "BookCanvas/HUD/";

        /// <summary>
        /// Active uses EngineHost.Find and checks for null, so it returns false both for a missing
        /// object and for one under an inactive parent; tests use it to assert absence without a
        /// throw.
        /// </summary>
        static bool Active(string path) { GameObject go = EngineHost.Find(path); return go != null && go.activeInHierarchy; }
        /// <summary>
        /// Reads the Image component and its sprite with no null check, so the path must lead to an
        /// Image that has a sprite.
        /// </summary>
        static string Sprite(string path) { return TestWorld.Find(path).GetComponent<Image>().sprite.name; }
        static string Text(string path)
        {
            GameObject go = TestWorld.Find(path);
            // Tries the legacy UI Text first and falls back to TMP_Text, so one helper reads both
            // kinds of label; the object must carry one of the two.
            return go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : go.GetComponent<TMPro.TMP_Text>().text;
        }

        // A restart after the mini-tutorial, with the book unlocked up to that section.
        void Restart(int maxSection = 0)
        {
            // With MiniTutorial set, the title opens on the Play button instead of the playground;
            // MaxAllowedSection is the furthest book section the Previous and Next buttons can
            // reach.
            PlayerPrefsX.SetBool("MiniTutorial", true);
            PlayerPrefs.SetInt("MaxAllowedSection", maxSection);
            Example.Host.Start(folder);
            // Eight seconds covers the splash, which StartTests shows is gone and the title up by
            // that time.
            TestWorld.Run("wait 8");
        }

        static void Completed(string story, params int[] stars)
        {
            // LoadStoryState with segment 0 creates or loads the save and makes it the current
            // one; SaveStoryState then writes that current state, so the load has to come first.
            StorySaveState state = StorySave.LoadStoryState(StoryDatabase.GetStory(story), 0);
            state.stars.AddRange(stars);
            state.storyCompleted = true;
            StorySave.SaveStoryState();
        }

        [Fact]
        public void MiniTutorialFeedsTheMonsterThenKillsItOnce()
        {
            // Before the mini-tutorial is done, the playground shows a single sphere labelled
            // "Jugar" and the stories button cannot be pressed.
            string sphere = Playground + "Spheres/Sphere(Clone)";
            TestWorld.Run("wait 8");
            Assert.Equal("Jugar", Text(sphere + "/Label"));
            Assert.Contains("can't be pressed", TestWorld.Run("tap " + Bar + "StoriesButton"));
            // A tilt of 0.6 held for one second must carry the sphere more than 3 units to the
            // right.
            float x = TestWorld.Find(sphere).transform.position.x;
            TestWorld.Run("tilt 0.6 0", "wait 1");
            Assert.True(TestWorld.Find(sphere).transform.position.x > x + 3);

            // After contact with the monster's body, the Spheres container still holds exactly one
            // child.
            TestWorld.Run("touch " + sphere + " " + Playground + "Monster/Body", "wait 1.5");
            Assert.Equal(1, TestWorld.Find(Playground + "Spheres").transform.childCount);
            // Contact with the brain ends the mini-tutorial: it grants 10 crystals, stores the
            // flag, and swaps the playground for the Play button.
            TestWorld.Run("touch " + sphere + " " + Playground + "Monster/Brain", "wait 5");
            Assert.Equal(10, PlayerPrefs.GetInt("Crystals"));
            Assert.True(PlayerPrefsX.GetBool("MiniTutorial"));
            Assert.False(Active(Playground));
            Assert.True(Active(Play));

            // Starting again on the same folder reads the stored flag, so the title opens straight
            // on the Play button.
            Example.Host.Start(folder);
            TestWorld.Run("wait 5.2");
            Assert.True(Active(Play));
            Assert.False(Active(Playground));
        }

        [Fact]
        public void CounterCountsUpAndAFlyingCrystalAddsOneOnArrival()
        {
            PlayerPrefs.SetInt("Crystals", 5);
            Restart();
            string count = "Canvas/Crystals/Texts/Count";
            // The counter starts from the saved Crystals value of 5.
            Assert.Equal("5", Text(count));

            // The crystal is spawned at (3, -6, 0) and given the counter's transform and a new
            // camera; within 3 s it is destroyed (Unity's null comparison) and the total goes from
            // 5 to 6.
            Game.Crystals.Crystal crystal = UnityEngine.Object.Instantiate(GameManager.Instance.crystal, new Vector3(3, -6, 0), Quaternion.identity);
            crystal.Initialize(TestWorld.Find("Canvas/Crystals").transform, new GameObject("Camera").AddComponent<Camera>());
            TestWorld.Run("wait 3");
            Assert.True(crystal == null);
            Assert.Equal(6, PlayerPrefs.GetInt("Crystals"));
            Assert.Equal("6", Text(count));

            // AddCrystals(3) counts the label up step by step instead of jumping: 7 after 0.1 s
            // and 9 after another second.
            App.AppManager.Instance.AddCrystals(3);
            TestWorld.Run("wait 0.1");
            Assert.Equal("7", Text(count));
            TestWorld.Run("wait 1");
            Assert.Equal("9", Text(count));
        }

        [Fact]
        public void SettingsChangeAndKeepTheVolumesAndScrollTheCredits()
        {
            string settings = "Canvas/Settings/";
            Restart();
            // Opening settings hides the title, and the music slider starts at full volume when
            // nothing is saved.
            TestWorld.Run("tap " + Bar + "SettingsButton", "wait 1");
            Assert.False(Active(Title));
            Assert.Equal(1f, TestWorld.Find(settings + "Music/Slider").GetComponent<Slider>().value);

            // Music at 0 switches the icon to "Music Off", saves MusicVolume 0 and mutes the
            // second AudioSource under AudioManager; FX at 0.5 plays "UpdateFX" at that volume.
            TestWorld.Run("slide " + settings + "Music/Slider 0", "slide " + settings + "FX/Slider 0.5");
            Assert.Equal("Music Off", Sprite(settings + "Music/Icon"));
            Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));
            Assert.Equal(0f, TestWorld.Find("AudioManager").GetComponentsInChildren<AudioSource>()[1].volume);
            Assert.Equal("UpdateFX", AudioSource.History.Last().clip);
            Assert.Equal(0.5f, AudioSource.History.Last().volume);

            // Credits row Level1 is part way through its fade (alpha between 0.1 and 0.9) at 2.3
            // s, and 0.3 s later it has scrolled below y = 0.
            Transform row = TestWorld.Find(settings + "Credits/Level1").transform;
            TestWorld.Run("wait 2.3");
            Assert.InRange(row.GetComponent<CanvasGroup>().alpha, 0.1f, 0.9f);
            TestWorld.Run("wait 0.3");
            Assert.True(row.position.y < 0);

            TestWorld.Run("tap " + settings + "Return", "wait 1");
            Assert.True(Active(Title));
            Assert.False(Active("Canvas/Settings"));

            // After a restart, the saved volumes apply at once: the title music plays at volume 0,
            // and the sliders and icon come back as they were set. Single also requires exactly
            // one "BrinCuentos" entry in the history.
            Restart();
            Assert.Equal(0f, AudioSource.History.Single(p => p.clip == "BrinCuentos").volume);
            TestWorld.Run("tap " + Bar + "SettingsButton", "wait 1");
            Assert.Equal(0f, TestWorld.Find(settings + "Music/Slider").GetComponent<Slider>().value);
            Assert.Equal(0.5f, TestWorld.Find(settings + "FX/Slider").GetComponent<Slider>().value);
            Assert.Equal("Music Off", Sprite(settings + "Music/Icon"));
        }

        [Fact]
        public void StoreOpensAndReturns()
        {
            Restart();
            // The store hides the title and its Return button brings the title back.
            TestWorld.Run("tap " + Bar + "StoreButton", "wait 1");
            Assert.True(Active("Canvas/Store"));
            Assert.False(Active(Title));
            TestWorld.Run("tap Canvas/Store/Return", "wait 1");
            Assert.False(Active("Canvas/Store"));
            Assert.True(Active(Title));
        }

        [Fact]
        public void SectionsMoveUpToTheFurthestUnlocked()
        {
            // With two sections unlocked, Play opens the book on Dani, the furthest one, and
            // Dani's Next cannot be pressed. Previous and Next move between Tutorial and Dani, and
            // Home leaves MaxAllowedSection unchanged.
            Restart(2);
            TestWorld.Run("tap " + Play, "wait 1");
            Assert.True(Active(Book + "Dani"));
            Assert.Contains("can't be pressed", TestWorld.Run("tap " + Book + "Dani/Next"));
            TestWorld.Run("tap " + Book + "Dani/Previous", "wait 1");
            Assert.True(Active(Book + "Tutorial"));
            Assert.False(Active(Book + "Dani"));
            TestWorld.Run("tap " + Book + "Tutorial/Next", "wait 1");
            Assert.True(Active(Book + "Dani"));
            TestWorld.Run("tap " + Book + "Dani/Home", "wait 1");
            Assert.True(Active(Title));
            Assert.Equal(2, PlayerPrefs.GetInt("MaxAllowedSection"));
        }

        [Fact]
        public void ComicTurnsPagesAndLeadsToTheTutorialBook()
        {
            string comicPage = Page + "ComicPage(Clone)/";
            Restart();
            // Entering the comic raises MaxAllowedSection from 0 to 1; the page reads "1 / 3" and
            // shows sprite "Comic 1".
            TestWorld.Run("tap " + Play, "wait 1", "tap " + Book + "Comic/Enter", "wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("MaxAllowedSection"));
            Assert.Equal("1 / 3", Text(comicPage + "Number"));
            Assert.Equal("Comic 1", Sprite(comicPage + "Image"));
            TestWorld.Run("tap " + comicPage + "Next", "wait 1");
            Assert.Equal("2 / 3", Text(comicPage + "Number"));
            // Return destroys the comic page, leaving Pages with no children, and shows the Comic
            // section again.
            TestWorld.Run("tap " + comicPage + "Previous", "wait 1", "tap " + comicPage + "Return", "wait 1");
            Assert.True(Active(Book + "Comic"));
            Assert.Equal(0, TestWorld.Find(Page.TrimEnd('/')).transform.childCount);

            // On the third of three pages, Next is hidden and NextBook opens the Tutorial section
            // and removes the comic page.
            TestWorld.Run("tap " + Book + "Comic/Enter", "wait 1", "tap " + comicPage + "Next", "wait 1", "tap " + comicPage + "Next", "wait 1");
            Assert.Equal("3 / 3", Text(comicPage + "Number"));
            Assert.False(Active(comicPage + "Next"));
            TestWorld.Run("tap " + comicPage + "NextBook", "wait 1");
            Assert.True(Active(Book + "Tutorial"));
            Assert.False(Active(comicPage.TrimEnd('/')));
        }

        [Fact]
        public void StoryOpensItsSegmentAndStartsItWithTheChosenCharacter()
        {
            string segment = Page + "SegmentPage(Clone)/";
            // With section 1 unlocked, Play opens Tutorial. Its first segment reads "1 / 2", shows
            // two preview monsters, and cannot go Next before the second segment is reached.
            Restart(1);
            TestWorld.Run("tap " + Play, "wait 1");
            Assert.Equal("Leo aprende a jugar", Text(Book + "Tutorial/Title"));
            TestWorld.Run("tap " + Book + "Tutorial/Enter", "wait 1");
            Assert.Equal("1 / 2", Text(segment + "Number"));
            Assert.Equal(2, TestWorld.Find(segment + "Preview").GetComponentsInChildren<RectTransform>().Count(t => t.name.StartsWith("PreviewMonster")));
            Assert.Contains("can't be pressed", TestWorld.Run("tap " + segment + "Next"));

            TestWorld.Run("tap " + segment + "Play", "wait 0.5", "tap " + Book + "CharacterSelection/Leo");
            while (GameManager.Instance.Story == null) EngineHost.Step();
            // The story starts asynchronously, so the engine is stepped frame by frame until
            // GameManager has a story. It starts at segment 0 with the chosen character, shows
            // that character on the loading panel, and hides the menu canvas.
            Assert.Equal("Tutorial", GameManager.Instance.Story.name);
            Assert.Equal(0, StorySave.SaveState.currentSegment);
            Assert.Equal("Leo", GameManager.Instance.player);
            Assert.True(Active("Overlay/Loading/Panel/Leo"));
            Assert.False(Active("Canvas"));
        }

        [Fact]
        public void CompletedStoryShowsItsStarsAndOpensItsLastSegment()
        {
            string segment = Page + "SegmentPage(Clone)/";
            // Tutorial is saved as completed with stars 3 and 2, and Dani's Previous leads back to
            // it, where the cover shows Star2.
            Completed("Tutorial", 3, 2);
            Restart(2);
            TestWorld.Run("tap " + Play, "wait 1", "tap " + Book + "Dani/Previous", "wait 1");
            Assert.True(Active(Book + "Tutorial/Stars/Star2"));
            TestWorld.Run("tap " + Book + "Tutorial/Enter", "wait 1");
            // A completed story opens on its last segment, which shows 2 stars and a NextBook
            // button. Previous shows segment 1 with its 3 stars, and no preview monsters are built
            // for it.
            Assert.Equal("2 / 2", Text(segment + "Number"));
            Assert.False(Active(segment + "Stars/Star3"));
            Assert.True(Active(segment + "NextBook"));
            TestWorld.Run("tap " + segment + "Previous", "wait 1");
            Assert.Equal("1 / 2", Text(segment + "Number"));
            Assert.True(Active(segment + "Stars/Star3"));
            Assert.DoesNotContain("PreviewMonster", EngineHost.Describe());

            // Closing the character selection instead of choosing starts no story.
            TestWorld.Run("tap " + segment + "Play", "wait 0.5", "tap " + Book + "CharacterSelection/Close", "wait 2");
            Assert.Null(GameManager.Instance.Story);
        }

        [Fact]
        public void LastStorysNextBookTurnsToTheFirstStory()
        {
            string segment = Page + "SegmentPage(Clone)/";
            // Tassie is saved with 3 stars for each of its segments, and section 4 is unlocked, so
            // its last segment page opens with NextBook.
            Completed("Tassie", Enumerable.Repeat(3, StoryDatabase.GetStory("Tassie").segments.Count).ToArray());
            Restart(4);
            TestWorld.Run("tap " + Play, "wait 1.5", "tap " + Book + "Tassie/Enter", "wait 1.5");
            // NextBook on the last story wraps round to Tutorial and destroys the segment page.
            TestWorld.Run("tap " + segment + "NextBook", "wait 1.5");
            Assert.True(Active(Book + "Tutorial"));
            Assert.Null(EngineHost.Find(segment.TrimEnd('/')));
        }

        [Fact]
        public void ShelfPopUpStartsTheStoryOnceACharacterIsChosen()
        {
            // Only Dani is completed, so only Dani's shelf cover shows the Completed mark; the
            // Reglas title and cover sprite come from the story data.
            Completed("Dani", 3, 3);
            Restart();
            TestWorld.Run("tap " + Bar + "StoriesButton", "wait 1");
            Assert.Equal("Las reglas del bosque", Text(Shelf + "Reglas/Title"));
            Assert.Equal("Reglas Cover", Sprite(Shelf + "Reglas/Cover"));
            Assert.True(Active(Shelf + "Dani/Completed"));
            Assert.False(Active(Shelf + "Reglas/Completed") || Active(Shelf + "Tutorial/Completed"));

            // Close destroys the pop-up and makes the main interface interactable again.
            TestWorld.Run("tap " + Shelf + "Dani", "tap " + PopUp + "Close", "wait 0.1");
            Assert.True(EngineHost.Find(PopUp + "Read") == null && App.AppManager.Instance.mainInterface.interactable);
            TestWorld.Run("tap " + Shelf + "Reglas");
            // An uncompleted story's pop-up has no Read button, and Play stays disabled until a
            // character is chosen. Choosing Leonor and pressing Play starts Reglas with no wait.
            Assert.Equal("Las reglas del bosque", Text(PopUp + "Title"));
            Assert.False(Active(PopUp + "Read"));
            Assert.Contains("can't be pressed", TestWorld.Run("tap " + PopUp + "Play"));
            TestWorld.Run("tap " + PopUp + "Leonor", "tap " + PopUp + "Play");
            Assert.Equal("Reglas", GameManager.Instance.Story.name);
            Assert.True(Active("Overlay/Loading/Panel/Leonor"));
        }

        [Fact]
        public void ReaderShowsTheCompletedStoryPageByPage()
        {
            // Dani is saved with stars 3 and 2; the pop-up shows its stars and a Read button.
            Completed("Dani", 3, 2);
            Restart();
            TestWorld.Run("tap " + Bar + "StoriesButton", "wait 1", "tap " + Shelf + "Dani");
            Assert.True(Active(PopUp + "Stars/Star1"));
            // Read moves the reader environment to the origin and shows the first page, whose
            // first word is "Dani". The page count is 2 and the background is "Libro", with no
            // Previous button and no tablet icons.
            TestWorld.Run("tap " + PopUp + "Read", "wait 1");
            Assert.Equal(Vector3.zero, TestWorld.Find("BookReader/Environment").transform.position);
            Assert.Equal("Dani", Text("BookReader/Environment/Board/Page/Line1/Word(Clone)/Text"));
            Assert.Equal("2", Text(Hud + "ProgressBar/Max"));
            Assert.Equal("Libro", TestWorld.Find("BookReader/Environment/Background").GetComponent<SpriteRenderer>().sprite.name);
            Assert.False(Active(Hud + "Previous") || Active("BookReader/Environment/Background/IconsIpad"));

            // Next reaches page index 1, the last one, so Next hides and Previous shows.
            TestWorld.Run("tap " + Hud + "Next", "wait 0.1");
            Assert.Equal("1", Text(Hud + "ProgressBar/Current"));
            Assert.False(Active(Hud + "Next"));
            Assert.True(Active(Hud + "Previous"));

            // Close moves the environment back to (0, -20, 0), hides the HUD and gives input back
            // to the main interface.
            TestWorld.Run("tap " + Hud + "Close", "wait 1");
            Assert.Equal(new Vector3(0, -20, 0), TestWorld.Find("BookReader/Environment").transform.position);
            Assert.False(Active(Hud.TrimEnd('/')));
            Assert.True(App.AppManager.Instance.mainInterface.interactable);
        }

        [Fact]
        public void TabletBackgroundShowsTheTabletStyle()
        {
            Restart();
            // Setting the database story's background to 2 and calling LoadBoard directly selects
            // the "Tablet" sprite and shows the tablet icons.
            StoryDatabase.GetStory("Dani").background = 2;
            TestWorld.Find("BookReader").GetComponent<Interfaces.Book.BookInterface>().LoadBoard(StoryDatabase.GetStory("Dani"));
            Assert.Equal("Tablet", TestWorld.Find("BookReader/Environment/Background").GetComponent<SpriteRenderer>().sprite.name);
            Assert.True(Active("BookReader/Environment/Background/IconsIpad"));
        }
    }
}
