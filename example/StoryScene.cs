// The Story scene's builder (the stand-in for its scene file): the story manager with its camera,
// environment (background, board, hand), obstacle boards and UI (see StoryBoard.cs, StoryObstacles.cs,
// StoryUI.cs).
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using StoryGame.Backgrounds;
using StoryGame.Game_Board;
using StoryGame.Hand;
using StoryGame.Management;
using static Example.Build;

namespace Example
{
    public static partial class StoryScene
    {
        /// <summary>The most spheres a segment gives (the stories' largest maxSpheres): the hand's
        /// clip has one PositionNextWord event for each.</summary>
        public const int MaxSpheres = 10;

        public static void Build()
        {
            GameObject manager = Obj("StoryManager");
            GameObject camera = Obj("Camera", manager).At(0, 0, -10);
            Add<Camera>(camera);
            GameObject gamePosition = Obj("GamePosition", manager);
            GameObject restPosition = Obj("RestPosition", manager).At(0, -15);

            // Active from the start: the hand and background wake before LoadStory reads them,
            // and LoadStory hides it.
            GameObject environment = Obj("Environment", manager);
            Page page;
            Board board = BuildBoard(environment, out page);
            Background background = BuildBackground(environment, page);
            HandController hand = BuildHand(environment);
            ObstaclesPool obstacles = BuildObstaclesPool(manager);

            GameObject canvas = Ui("StoryCanvas", manager);
            GameObject retry = Ui("Retry", canvas, false);
            GameObject next = Ui("Continue", canvas, false);
            GameObject crystalTarget = BootScene.BuildCrystalCounter(canvas).At(2.3f, 4.5f);

            Add<StoryManager>(manager, "background", background, "hand", hand,
                "storyFinishedUI", BuildStoryFinished(canvas), "board", board, "obstaclesPool", obstacles,
                "mainCamera", camera.GetComponent<Camera>(), "environment", environment,
                "gamePosition", gamePosition.transform, "restPosition", restPosition.transform,
                "crystalUI", crystalTarget.transform,
                "retryButton", Add<Button>(retry), "continueButton", Add<Button>(next),
                "completedSegmentUI", BuildCompletedSegment(canvas));
            BuildTutorial(canvas);
        }

        static Background BuildBackground(GameObject environment, Page page)
        {
            GameObject background = Obj("Background", environment);
            return Add<Background>(background,
                "backgrounds", new[] { Art("Libro"), Art("Tablet") },
                "bookBackground", Add<SpriteRenderer>(Obj("Book", background)),
                "iPadBackground", Add<SpriteRenderer>(Obj("Tablet", background)),
                "separatorBook", Obj("SeparatorBook", background), "separatorIpad", Obj("SeparatorTablet", background),
                "iconsIpad", Obj("IconsTablet", background),
                "bookBox", BoxOf(Obj("BookBox", background)), "iPadBox", BoxOf(Obj("TabletBox", background)),
                "page", page, "colorBook", new Color(0.2f, 0.15f, 0.1f, 1f), "colorIpad", Color.white);
        }

        static GameObject BoxOf(GameObject go) { Add<BoxCollider>(go); return go; }

        static HandController BuildHand(GameObject environment)
        {
            GameObject hand = Obj("Hand", environment).At(0, 4.5f);
            Add<SpriteRenderer>(Obj("HandSprite", hand));
            Animator animator = hand.AddComponent<Animator>();
            for (int i = 1; i <= MaxSpheres; i++) animator.Clip("Position_Words", 0.3f * i, "PositionNextWord");
            GameObject spawner = Obj("Spawner", hand).At(0, -0.5f);
            GameObject spheres = Obj("Spheres", environment);
            return Add<HandController>(hand, "sphereSpawner", spawner.transform, "sphereParent", spheres.transform,
                "spherePrefab", BuildSphere(), "closedHand", Art("ClosedHand"), "openHand", Art("OpenHand"));
        }

        /// <summary>The word sphere. It rolls on the board's plane: the board's floor (behind it, where
        /// the sphere's fake gravity pushes) is stood in for by freezing its depth.</summary>
        static Sphere BuildSphere()
        {
            GameObject sphere = Template("Sphere").Tagged("Sphere");
            sphere.transform.localScale = Vector3.one * 2f;
            Add<Rigidbody>(sphere, "useGravity", false,
                "constraints", RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
            Add<SphereCollider>(sphere);
            Add<SpriteRenderer>(sphere, "sprite", Art("Sphere"));
            GameObject poof = Template("Poof");
            Add<ParticleSystem>(poof);
            return Add<Sphere>(sphere, "poof", poof,
                "textMeshes", new[] { Add<TextMeshPro>(Obj("Label", sphere)), Add<TextMeshPro>(Obj("Shadow", sphere)) });
        }
    }
}
