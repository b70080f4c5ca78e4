// The boot scene's menus: settings, store, book sections, stories shelf and book reader.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Interfaces;
using Interfaces.Settings;
using Interfaces.Store;
using Interfaces.V2;
using Interfaces.Stories;
using Interfaces.Book;
using StoryGame.Game_Board;
using StoryGame.Progress;
using static Example.Build;

namespace Example
{
    public static partial class BootScene
    {
        /// <summary>
        /// Makes a UI object through Ui, so it gets a RectTransform and can start inactive, then
        /// adds a Button to it. It returns the Button rather than the object, so callers can wire
        /// onClick or pass it straight in as a serialized field; the object itself is reached
        /// through button.gameObject.
        /// </summary>
        static Button UiButton(string name, GameObject parent, bool active = true)
        {
            return Add<Button>(Ui(name, parent, active));
        }

        /// <summary>
        /// Calls make once per index, from 0 to count - 1 in order, and stores each result at that
        /// index. Objects that make creates therefore appear in array order; for example Each(3,
        /// ...) yields the names Star1, Star2 and Star3 at indexes 0, 1 and 2. A count of 0 gives
        /// an empty array.
        /// </summary>
        static T[] Each<T>(int count, Func<int, T> make)
        {
            var items = new T[count];
            for (int i = 0; i < count; i++) items[i] = make(i);
            return items;
        }

        /// <summary>
        /// Wires every menu to the title page. Each menu's opener is a button placed on the title's
        /// bottom bar, and each menu keeps a reference to the title interface. The reader is built
        /// first because the stories shelf needs it.
        /// </summary>
        static void BuildMenus(GameObject canvas, TitleInterface title)
        {
            // Reads the title's serialized bottomBar CanvasGroup back through EngineHost.GetField.
            // BuildTitle must therefore have set that field before this runs.
            GameObject bottomBar = EngineHost.GetField<CanvasGroup>(title, "bottomBar").gameObject;
            BookInterface reader = BuildBookReader();

            // The SettingsButton component and the Button it drives sit on the same object. The
            // store repeats the same arrangement just below.
            SettingsInterface settings = BuildSettings(canvas, title);
            GameObject settingsButton = Ui("SettingsButton", bottomBar);
            Add<SettingsButton>(settingsButton, "settingsInterface", settings, "settingsButton", Add<Button>(settingsButton));

            // The store starts inactive and gets its own Return button.
            GameObject store = Ui("Store", canvas, false);
            StoreInterface storeInterface = Add<StoreInterface>(store, "returnButton", UiButton("Return", store), "titleInterface", title);
            GameObject storeButton = Ui("StoreButton", bottomBar);
            Add<StoreButton>(storeButton, "storeInterface", storeInterface, "storeButton", Add<Button>(storeButton));

            // Builds the book menu and hands it to the title's PlayButton.
            BookManager bookManager = BuildBook(canvas, title);
            // The includeInactive flag must be true. The PlayButton object and the Title object
            // above it are both created inactive, and without the flag the component would not be
            // found, leaving play null.
            Interfaces.Title.PlayButton play = title.GetComponentInChildren<Interfaces.Title.PlayButton>(true);
            Set(play, "titleInterface", title, "bookManager", bookManager);

            // The shelf's books open the reader built above.
            StoriesInterface shelf = BuildShelf(canvas, title, reader);
            // The scene's shelf button: nothing in code calls StoriesInterface.Appear.
            UiButton("StoriesButton", bottomBar).onClick.AddListener(() => { shelf.Appear(); title.NextPage(); });
        }

        /// <summary>
        /// Builds the settings page: two volume controls, the credits roll and a Return button, all
        /// fed into one SettingsInterface that also points back to the title.
        /// </summary>
        static SettingsInterface BuildSettings(GameObject canvas, TitleInterface title)
        {
            // Starts inactive, as the pages do: the first Appear loads the sliders before their Awake.
            GameObject settings = Ui("Settings", canvas, false);
            // The first type argument is the control; the second is the release handler placed on
            // its slider.
            MusicSlider music = VolumeSlider<MusicSlider, MusicSliderButton>("Music", settings);
            FXSlider fx = VolumeSlider<FXSlider, FXSliderButton>("FX", settings);

            // The credits get a top limit at y = 1 and a reset position at y = -1. Each row is
            // shifted 0.5 lower per index, so Level1 sits at 0 and Level2 at -0.5. Every row is
            // handed both marks, its own RectTransform (added by Ui) and a new CanvasGroup.
            GameObject creditsObject = Ui("Credits", settings);
            Transform top = Obj("TOP LIMIT", creditsObject).At(0, 1).transform;
            Transform reset = Obj("RESET POSITION", creditsObject).At(0, -1).transform;
            Level[] rows = Each(2, i =>
            {
                GameObject row = Ui("Level" + (i + 1), creditsObject).At(0, -0.5f * i);
                return Add<Level>(row, "topLimit", top, "resetPosition", reset,
                    "rectTransform", row.GetComponent<RectTransform>(), "canvasGroup", Add<CanvasGroup>(row));
            });
            Credits credits = Add<Credits>(creditsObject, "elements", rows);

            return Add<SettingsInterface>(settings, "musicSlider", music, "fxSlider", fx, "credits", credits,
                "returnButton", UiButton("Return", settings), "titleInterface", title);
        }

        /// <summary>A volume control: its speaker icon with the on and off sprites, and the slider
        /// with the release handler that plays the sample (the pause settings' too).</summary>
        internal static T VolumeSlider<T, TRelease>(string name, GameObject settings) where T : Component where TRelease : Component
        {
            // The same "on" sprite becomes both the unmuted sprite and the icon's starting sprite,
            // so the icon first shows the unmuted state.
            Sprite on = Art(name + " On");
            T control = Add<T>(Ui(name, settings), "notMuteSprite", on, "muteSprite", Art(name + " Off"));
            Set(control, "image", Add<Image>(Ui("Icon", control.gameObject), "sprite", on));
            GameObject slider = Ui("Slider", control.gameObject);
            // The slider starts at its full value of 1.
            Add<Slider>(slider).value = 1f;
            // The release handler lives on the slider's own object, not on the control.
            Add<TRelease>(slider);
            return control;
        }

        /// <summary>
        /// Three texts. Their count also sets how many comic sprites BuildBook makes, so sprite i
        /// and text i pair up by index.
        /// </summary>
        static readonly string[] ComicTexts = { "Leo encuentra un libro viejo en el desván.", "Al abrirlo, las palabras salen volando.", "Unos monstruos se las comen. ¡Hay que salvar el cuento!" };

        /// <summary>The book menu: a section per Section member, in order, each starting inactive,
        /// the page pivot for their pages and the character selection.</summary>
        static BookManager BuildBook(GameObject canvas, TitleInterface title)
        {
            // The Book object stays active while each of its sections starts inactive. The single
            // Pages RectTransform is the shared pivot for both comic pages and story segment
            // pages.
            GameObject bookObject = Ui("Book", canvas);
            RectTransform pages = Ui("Pages", bookObject).GetComponent<RectTransform>();

            GameObject comicObject = Ui("Comic", bookObject, false);
            // The comic sprites are named Comic 1 up to Comic 3, one for each entry of ComicTexts.
            Comic comic = Add<Comic>(comicObject, "comicPagesPivot", pages, "comicPagePrefab", ComicPageTemplate(),
                "comicSprites", Each(ComicTexts.Length, i => Art("Comic " + (i + 1))), "comicTexts", ComicTexts,
                "enterButton", UiButton("Enter", comicObject));
            // The comic takes Section.Comic, plus its Home, Previous and Next buttons.
            SectionParts(comic, Section.Comic, title);

            // One segment page template serves every story.
            SegmentPage segmentPage = SegmentPageTemplate();
            // Builds one inactive section per story name, named after it. Each gets a cover, a
            // title and three star images that start hidden.
            PlayableStory[] stories = Each(StoryNames.Length, i =>
            {
                GameObject section = Ui(StoryNames[i], bookObject, false);
                GameObject stars = Ui("Stars", section);
                PlayableStory story = Add<PlayableStory>(section, "storyName", StoryNames[i], "segmentsPivot", pages,
                    "segmentPagePrefab", segmentPage, "coverImage", Add<Image>(Ui("Cover", section)), "titleText", Add<Text>(Ui("Title", section)),
                    "aquiredStars", Each(3, s => Add<Image>(Ui("Star" + (s + 1), stars, false))), "enterButton", UiButton("Enter", section));
                // Story i takes the Section value i + 1. With the four story names, those are
                // values 1 to 4, in StoryNames order.
                SectionParts(story, (Section)(i + 1), title);
                return story;
            });
            // The comic leads into the first story. The loop below then chains each story to the
            // next and wraps the last one back to the first.
            comic.nextStory = stories[0];
            // The last story's next book is the first one again, as the comic's is.
            for (int i = 0; i < stories.Length; i++) stories[i].nextStory = stories[(i + 1) % stories.Length];

            // Character selection starts inactive. Each character Animator is added directly on
            // its button's object.
            GameObject selection = Ui("CharacterSelection", bookObject, false);
            Button leo = UiButton("Leo", selection), leonor = UiButton("Leonor", selection);
            CharacterSelection characterSelection = Add<CharacterSelection>(selection, "closeButton", UiButton("Close", selection),
                "canvasGroup", Add<CanvasGroup>(selection), "leoAnimator", leo.gameObject.AddComponent<Animator>(),
                "leonorAnimator", leonor.gameObject.AddComponent<Animator>(), "leoButton", leo, "leonorButton", leonor);

            // The comic comes first, then the stories in StoryNames order, giving five sections
            // for four names.
            var sections = new BookSection[] { comic }.Concat(stories).ToArray();
            return Add<BookManager>(bookObject, "sections", sections, "characterSelection", characterSelection);
        }

        /// <summary>
        /// Sets the section's Section value and title reference. It also creates the Home, Previous
        /// and Next buttons as children of the section's own object.
        /// </summary>
        static void SectionParts(BookSection section, Section index, TitleInterface title)
        {
            Set(section, "section", index, "titleInterface", title, "homeButton", UiButton("Home", section.gameObject),
                "previousSectionButton", UiButton("Previous", section.gameObject), "nextSectionButton", UiButton("Next", section.gameObject));
        }

        /// <summary>
        /// A RectTransform is added by hand because the template is not made through Ui. The
        /// NextBook button starts inactive.
        /// </summary>
        static ComicPage ComicPageTemplate()
        {
            GameObject page = Template("ComicPage");
            page.AddComponent<RectTransform>();
            return Add<ComicPage>(page, "pageNumber", Add<Text>(Ui("Number", page)), "comicImage", Add<Image>(Ui("Image", page)),
                "comicText", Add<Text>(Ui("Text", page)), "returnToBookButton", UiButton("Return", page),
                "previousSegmentButton", UiButton("Previous", page), "nextSegmentButton", UiButton("Next", page),
                "nextBookButton", UiButton("NextBook", page, false));
        }

        /// <summary>
        /// Builds the segment page template from three kinds of parts: a word template with a
        /// normal text and a hidden highlight text, two monster templates, and the page itself.
        /// </summary>
        static SegmentPage SegmentPageTemplate()
        {
            GameObject word = Template("SegmentWord");
            word.AddComponent<RectTransform>();
            Add<SegmentWord>(word, "normal", Add<TextMeshProUGUI>(Ui("Normal", word)), "highlight", Add<TextMeshProUGUI>(Ui("Highlight", word, false)));
            GameObject[] monsters = Each(2, i =>
            {
                GameObject monster = Template("PreviewMonster" + (i + 1));
                monster.AddComponent<RectTransform>();
                return monster;
            });

            GameObject page = Template("SegmentPage");
            page.AddComponent<RectTransform>();
            GameObject preview = Ui("Preview", page);
            // Six preview lines sit at y = 2.5 - i, running 2.5, 1.5, 0.5, -0.5, -1.5 and -2.5, so
            // they centre on the page. The word colour and the 0.3 spacing are the same values the
            // reader's book page uses.
            Add<SegmentPreview>(preview, "lines", Each(6, i => Ui("Line" + (i + 1), preview).At(0, 2.5f - i).GetComponent<RectTransform>()),
                "wordPrefab", word.GetComponent<SegmentWord>(), "wordColor", new Color(0.2f, 0.1f, 0f), "wordSpacing", 0.3f,
                "monsterPrefabs", monsters);
            GameObject stars = Ui("Stars", page);
            // Add's result at the preview was not kept, so the SegmentPreview is fetched back with
            // GetComponent.
            return Add<SegmentPage>(page, "segmentPreview", preview.GetComponent<SegmentPreview>(), "pageNumber", Add<Text>(Ui("Number", page)),
                "storyTitle", Add<Text>(Ui("Title", page)), "segmentStars", Each(3, s => Add<Image>(Ui("Star" + (s + 1), stars, false))),
                "returnToBookButton", UiButton("Return", page), "playButton", UiButton("Play", page), "nextBookButton", UiButton("NextBook", page, false),
                "previousSegmentButton", UiButton("Previous", page), "nextSegmentButton", UiButton("Next", page));
        }

        /// <summary>The stories shelf: one book per story and the pop-up they open.</summary>
        static StoriesInterface BuildShelf(GameObject canvas, TitleInterface title, BookInterface reader)
        {
            // The shelf starts inactive.
            GameObject shelf = Ui("Stories", canvas, false);
            // A single pop-up template is shared by every book on the shelf.
            BookPopUp popUp = BookPopUpTemplate();
            GameObject books = Ui("Books", shelf);
            // Each story name becomes a button-book that opens the reader. Only the entry named
            // Tutorial gets isTutorial set to true.
            foreach (string name in StoryNames)
            {
                GameObject book = Ui(name, books);
                Add<Button>(book);
                Add<Book>(book, "storyName", name, "book", reader, "text", Add<Text>(Ui("Title", book)),
                    "completedStory", Add<Image>(Ui("Completed", book)), "storyImage", Add<Image>(Ui("Cover", book)),
                    "bookPopUp", popUp, "isTutorial", name == "Tutorial");
            }
            // The shelf gets its Return button and a reference to the title.
            return Add<StoriesInterface>(shelf, "returnButton", UiButton("Return", shelf), "titleInterface", title);
        }

        /// <summary>
        /// The pop-up has two character buttons with Animators, a Play button, a Read button that
        /// starts inactive, and a Close button.
        /// </summary>
        static BookPopUp BookPopUpTemplate()
        {
            GameObject popUp = Template("BookPopUp");
            popUp.AddComponent<RectTransform>();
            Button leo = UiButton("Leo", popUp), leonor = UiButton("Leonor", popUp), play = UiButton("Play", popUp);
            // The Play button's targetGraphic is an Image on its own object.
            play.targetGraphic = Add<Image>(play.gameObject);
            GameObject stars = Ui("Stars", popUp);
            return Add<BookPopUp>(popUp, "storyImage", Add<Image>(Ui("Cover", popUp)), "title", Add<Text>(Ui("Title", popUp)),
                "starSprites", Each(3, s => Add<Image>(Ui("Star" + (s + 1), stars, false))), "leoButton", leo, "leonorButton", leonor,
                "leoAnimator", leo.gameObject.AddComponent<Animator>(), "leonorAnimator", leonor.gameObject.AddComponent<Animator>(),
                "playButton", play, "readButton", UiButton("Read", popUp, false), "closeButton", UiButton("Close", popUp));
        }

        /// <summary>The book reader: its camera, the book (board with its page, background) that slides
        /// between two points, and its HUD on a canvas of its own (the menu stays blocked while reading).</summary>
        static BookInterface BuildBookReader()
        {
            // Builds the reader's scene objects: a root holding the environment (board with page,
            // background), a camera, and show and hide points.
            GameObject readerObject = Obj("BookReader");
            GameObject environment = Obj("Environment", readerObject);
            GameObject board = Obj("Board", environment);
            GameObject pageObject = Obj("Page", board);
            GameObject word = Template("Word");
            // The Word's two meshes are given in order: the text first, the highlight second.
            Add<Word>(word, "textMeshes", new[] { Add<TextMeshPro>(Obj("Text", word)), Add<TextMeshPro>(Obj("Highlight", word)) });
            // Six lines at x = -4 and y from 2.5 down to -2.5, one unit apart.
            BookPage page = Add<BookPage>(pageObject, "lines", Each(6, i => Obj("Line" + (i + 1), pageObject).At(-4, 2.5f - i).transform),
                "wordPrefab", word.GetComponent<Word>(), "wordSpacing", 0.3f);

            GameObject backgroundObject = Obj("Background", environment);
            // The same book sprite fills the first two background slots.
            Sprite book = Art("Libro");
            // Index 0 is never shown (the script clamps from 1): the story's default index shows the book style.
            Add<BookBackground>(backgroundObject, "backgrounds", new[] { book, book, Art("Tablet") },
                "backgroundSpriteRenderer", Add<SpriteRenderer>(backgroundObject), "iconsIpad", Obj("IconsIpad", backgroundObject),
                "bookPage", page, "colorBook", new Color(0.2f, 0.1f, 0f), "colorIpad", Color.white);

            // The HUD canvas is a root object, separate from the main Canvas.
            GameObject hudCanvas = Ui("BookCanvas", null);
            GameObject hud = Ui("HUD", hudCanvas);
            GameObject bar = Ui("ProgressBar", hud);
            Add<ProgressBar>(bar, "sliderComponent", Add<Slider>(bar), "currentTexts", new[] { Add<TextMeshProUGUI>(Ui("Current", bar)) },
                "maxTexts", new[] { Add<TextMeshProUGUI>(Ui("Max", bar)) });
            // The board drives both the page and the HUD's progress bar.
            Add<BookBoard>(board, "page", page, "progressBar", bar.GetComponent<ProgressBar>());

            // The show point sits at the reader's origin. The hide point is 20 units below it.
            BookInterface reader = Add<BookInterface>(readerObject, "board", board.GetComponent<BookBoard>(),
                "background", backgroundObject.GetComponent<BookBackground>(), "camera", Add<Camera>(Obj("Camera", readerObject)),
                "bookEnvironment", environment.transform, "showPosition", Obj("ShowPosition", readerObject).transform,
                "hidePosition", Obj("HidePosition", readerObject).At(0, -20).transform);
            // The HUD and the reader point at each other. The reader is therefore created first,
            // and the HUD is set into it afterwards with Set. The HUD's CanvasGroup starts at
            // alpha 0, so it is invisible.
            Set(reader, "bookHUD", Add<BookHUD>(hud, "book", reader, "canvasGroup", Add<CanvasGroup>(hud, "alpha", 0f),
                "previousButton", UiButton("Previous", hud), "nextButton", UiButton("Next", hud), "closeButton", UiButton("Close", hud)));
            return reader;
        }
    }
}
