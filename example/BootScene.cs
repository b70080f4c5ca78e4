// The boot scene's builder (the stand-in for its scene file): the app, the splash, the title page,
// the crystal counter, the loading and black screens, the sound pool and the story database.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using OldMoatGames;
using App;
using Audio;
using Game;
using Interfaces;
using Loading;
using StoryGame.Management;
using static Example.Build;

namespace Example
{
    public static partial class BootScene
    {
        /// <summary>
        /// The order of these names sets several things: the story sections' Section values, the
        /// shelf's book order, the cover sprites, and the order in which the story files are read.
        /// Each name needs a matching Stories/&lt;name&gt;.txt next to the program.
        /// </summary>
        public static readonly string[] StoryNames = { "Tutorial", "Dani", "Reglas", "Tassie" };

        /// <summary>
        /// Builds the event system and the main canvas, then the AppManager that holds both. The
        /// audio pool and story database come next, before any UI. The title is built before the
        /// splash and menus, which take it. The overlay canvas with the loading and black screens
        /// is created last.
        /// </summary>
        public static void Build()
        {
            GameObject eventSystem = Obj("EventSystem");
            Add<EventSystem>(eventSystem);

            GameObject canvas = Ui("Canvas", null);
            CanvasGroup mainInterface = Add<CanvasGroup>(canvas);
            Add<AppManager>(Obj("App"), "mainInterface", mainInterface, "eventSystem", eventSystem.GetComponent<EventSystem>());

            BuildAudioPool();
            BuildStoryDatabase();

            TitleInterface title = BuildTitle(canvas);
            BuildSplash(canvas, title);
            BuildCrystalCounter(canvas);
            BuildMenus(canvas, title);

            GameObject overlay = Ui("Overlay", null);
            GameObject loading = Ui("Loading", overlay);
            GameObject loadingPanel = Ui("Panel", loading, false);
            Add<LoadingScreen>(loading, "canvasGroup", Add<CanvasGroup>(loadingPanel),
                "leo", Ui("Leo", loadingPanel), "leonor", Ui("Leonor", loadingPanel));
            GameObject black = Ui("BlackScreen", overlay);
            Add<CanvasGroup>(black);
            Add<BlackScreen>(black);
        }

        /// <summary>Every clip field of the pool gets a placeholder named like the field.</summary>
        static void BuildAudioPool()
        {
            AudioPool pool = Add<AudioPool>(Obj("AudioPool"));
            // Goes through the pool's public and non-public instance fields. Every field typed
            // exactly AudioClip gets a clip named after the field; fields of any other type are
            // left unset.
            foreach (FieldInfo f in typeof(AudioPool).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                if (f.FieldType == typeof(AudioClip)) f.SetValue(pool, Sound(f.Name));
        }

        /// <summary>The stories come from the shipped story files, through StoryDatabase.CreateStory,
        /// with a cover placeholder named after each story.</summary>
        static void BuildStoryDatabase()
        {
            // The database starts with no stories. Its cover sprites follow StoryNames order, for
            // example Tutorial Cover first.
            StoryDatabase database = Add<StoryDatabase>(Obj("StoryDatabase"),
                "stories", new StoryGame.Data.Story[0],
                "sprites", Array.ConvertAll(StoryNames, n => Art(n + " Cover")));
            foreach (string name in StoryNames)
            {
                // CRLF is turned into LF, so the story text has the same line endings whichever
                // platform wrote the file. currentStoryFormat must be set before each CreateStory
                // call. A missing file throws and stops Build.
                database.currentStoryFormat = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Stories", name + ".txt")).Replace("\r\n", "\n");
                database.CreateStory();
            }
        }

        /// <summary>
        /// The splash background starts inactive and both logo groups start transparent. The
        /// timings are a 0.5 s delay, 0.5 s fades, and 1.5 s for each logo group.
        /// </summary>
        static void BuildSplash(GameObject canvas, TitleInterface title)
        {
            GameObject splash = Ui("Splash", canvas);
            GameObject background = Ui("Background", splash, false);
            GameObject first = Ui("FirstLogos", splash);
            GameObject second = Ui("SecondLogos", splash);
            Add<SplashInterface>(splash,
                "background", Add<CanvasGroup>(background),
                "firstLogos", Add<CanvasGroup>(first, "alpha", 0f),
                "secondLogos", Add<CanvasGroup>(second, "alpha", 0f),
                "delayAppearance", 0.5f, "fadeDuration", 0.5f, "firstLogosDuration", 1.5f, "secondLogosDuration", 1.5f,
                "firstAudios", new[] { Sound("StudioLogo") },
                "secondAudios", new[] { Sound("PublisherLogo") },
                "firstGifs", new[] { Add<AnimatedGifPlayer>(Ui("StudioGif", first)) },
                "secondGifs", new[] { Add<AnimatedGifPlayer>(Ui("PublisherGif", second)) },
                "titleInterface", title);
        }

        /// <summary>The crystal counter: the menu's, and the one the games' crystals fly to.</summary>
        internal static GameObject BuildCrystalCounter(GameObject parent)
        {
            // The counter keeps two texts, the count and its shadow, under a shared container.
            GameObject counter = Ui("Crystals", parent);
            GameObject texts = Ui("Texts", counter);
            Add<Interfaces.Crystals.CrystalUI>(counter, "textsContainer", texts.transform,
                "texts", new[] { Add<TextMeshProUGUI>(Ui("Count", texts)), Add<TextMeshProUGUI>(Ui("Shadow", texts)) });
            return counter;
        }
    }
}
