// The Story scene's panels: the completed-segment panel, the story-finished (win) panel and the
// story tutorial's tilt hint and help hand.
using UnityEngine;
using UnityEngine.UI;
using Game.Tutorial;
using StoryGame.UI;
using static Example.Build;

namespace Example
{
    public static partial class StoryScene
    {
        static Image[] Stars(GameObject parent)
        {
            GameObject stars = Ui("Stars", parent);
            var images = new Image[3];
            for (int i = 0; i < 3; i++) images[i] = Add<Image>(Ui("Star" + (i + 1), stars, false), "sprite", Art("Star"));
            return images;
        }

        static GameObject StarParticle()
        {
            GameObject particle = Template("StarParticle");
            Add<ParticleSystem>(particle);
            return particle;
        }

        static CompletedSegmentUI BuildCompletedSegment(GameObject canvas)
        {
            GameObject panel = Ui("CompletedSegment", canvas, false);
            return Add<CompletedSegmentUI>(panel, "canvasGroup", Add<CanvasGroup>(panel, "alpha", 0f),
                "starSprites", Stars(panel), "starAquiredParticle", StarParticle(),
                "menuButton", Add<Button>(Ui("Menu", panel)), "nextButton", Add<Button>(Ui("Next", panel)),
                "resetButton", Add<Button>(Ui("Reset", panel)));
        }

        static StoryFinishedUI BuildStoryFinished(GameObject canvas)
        {
            GameObject blur = Ui("Blur", canvas, false);
            GameObject finished = Ui("StoryFinished", canvas, false);
            GameObject win = Ui("WinPanel", finished);
            return Add<StoryFinishedUI>(finished, "winPanel", Add<CanvasGroup>(win, "alpha", 0f),
                "blur", Add<CanvasGroup>(blur, "alpha", 0f), "homeButton", Add<Button>(Ui("Home", win)),
                "starSprites", Stars(win), "starAquiredParticle", StarParticle());
        }

        static void BuildTutorial(GameObject canvas)
        {
            GameObject tutorial = Ui("StoryTutorial", canvas);
            GameObject tilt = Ui("Tilt", tutorial, false);
            GameObject helpHand = Ui("HelpHand", tutorial);
            GameObject hand = Ui("Hand", helpHand, false);
            // Shown on "Start" unless "Ended" is already set (a bool stays set); hidden on "Ended".
            helpHand.AddComponent<Animator>().Clip("Start", 0, a => hand.SetActive(!a.triggered.Contains("Ended=true")))
                .Clip("Ended=true", 0, a => hand.SetActive(false));
            Add<StoryTutorial>(tutorial, "storyTiltImage", Add<CanvasGroup>(tilt, "alpha", 0f), "helpHand", Add<HelpHand>(helpHand));
        }
    }
}
