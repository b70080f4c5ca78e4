// The Jump scene's builder (the stand-in for its scene file): the game, its camera with the triggers
// that follow it, the HUD, pause, lose and settings panels, the lose transition, the jump tutorial's
// tilt hint, the words pool, the player templates (JumpPlayer.cs), the platform blocks and their
// pools (JumpBlocks.cs) and the backgrounds and parallax (JumpBackgrounds.cs).
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Jump;
using Jump.Interface;
using Jump.Transitions;
using Jump.Words;
using Game.Tutorial;
using Interfaces.Settings;
using static Example.Build;

namespace Example
{
    public static partial class JumpScene
    {
        /// <summary>
        /// Build order matters. The camera comes first because the blocks, backgrounds, lose
        /// transition and game all take it. BuildInterface has to run before LoseTransition, since
        /// it hands out the black screen through its out parameter. BuildBlocks has to run before
        /// JumpGame, which reaches the manager through the returned container.
        /// </summary>
        public static void Build()
        {
            // The camera carries the triggers and the HUD targets, so they climb with it.
            GameObject cameraObject = Obj("Main Camera").At(0, 0, -10);
            // orthographicSize is half the view's height. A value of 5 shows y −5 to 5 around the
            // camera, and the trigger offsets below are measured against that.
            Camera camera = Add<Camera>(cameraObject, "orthographicSize", 5f);
            // The camera sits at z −10, so a child at local z 10 lands at world z 0, on the game's
            // plane. This holds for every marker and HUD root hung on the camera.
            // DestructionTrigger is at −7, two units below the bottom edge.
            Transform destruction = Obj("DestructionTrigger", cameraObject).At(0, -7, 10).transform;
            // Sits at −6, one unit closer to the view than the block destruction trigger.
            Transform playerDestruction = Obj("PlayerDestructionTrigger", cameraObject).At(0, -6, 10).transform;
            Transform initialDestruction = Obj("InitialDestructionTrigger", cameraObject).At(0, -7, 10).transform;
            // Placed at local y 5, the view's top edge.
            Transform activation = Obj("ActivationTrigger", cameraObject).At(0, 5, 10).transform;
            Transform launchTarget = Obj("LaunchTarget", cameraObject).At(6, 6, 10).transform;
            // Placed at −12, well below the other triggers.
            Transform parallaxDeath = Obj("ParallaxDeathTrigger", cameraObject).At(0, -12, 10).transform;

            // Placed at local y 4, one unit below the top edge.
            GameObject hud = Ui("HUD", cameraObject).At(0, 4, 10);
            GameObject spheres = Ui("Spheres", hud);
            Add<HUD>(hud, "spheresParent", spheres.transform, "sphereHUDPrefab", SphereHUDTemplate());
            GameObject crystalHud = Ui("CrystalHUD", cameraObject).At(2, 4, 10);
            CanvasGroup crystalGroup = Add<CanvasGroup>(crystalHud);
            // BootScene builds the counter, and its transform becomes the game's crystalUI target.
            Transform crystalTarget = BootScene.BuildCrystalCounter(crystalHud).transform;

            GameObject environment = Obj("Environment");
            // The floor at y −4.5 lies below the player's start at y −2.
            GameObject floor = Obj("Floor", environment).At(0, -4.5f).Tagged("Floor");
            Add<BoxCollider>(floor);
            // The lose block starts inactive, 40 units down, with a PlayerHitGround component. The
            // lose camera and player markers sit above it, at −30 and −28.
            GameObject loseBlock = Obj("LoseBlock", environment, false).At(0, -40);
            Add<BoxCollider>(loseBlock);
            Add<Jump.Player.SpecialCollision.PlayerHitGround>(loseBlock);
            Transform loseCamera = Obj("LoseCameraPosition", environment).At(0, -30).transform;
            Transform losePlayer = Obj("LosePlayerPosition", environment).At(0, -28).transform;
            // Both markers sit at y 1.
            Transform topLimit = Obj("PlayerCameraTopLimit", environment).At(0, 1).transform;
            Transform followStart = Obj("StartFollowCameraPosition", environment).At(0, 1).transform;

            Transform blocksContainer = BuildBlocks(cameraObject.transform);
            var backgrounds = BuildBackgrounds(cameraObject.transform, parallaxDeath);

            PauseInterface pause = BuildInterface(out CanvasGroup blackScreen);

            GameObject transition = Obj("LoseTransition");
            LoseTransition loseTransition = Add<LoseTransition>(transition, "loseBlock", loseBlock, "floor", floor,
                "blackScreen", blackScreen, "platformBlockscontainer", blocksContainer, "mainCamera", camera,
                "loseCameraPosition", loseCamera, "playerPosition", losePlayer);

            GameObject game = Obj("JumpGame");
            Transform playerStart = Obj("PlayerStart", game).At(0, -2).transform;
            WordsPool words = Add<WordsPool>(Obj("WordsPool", game));
            // blocksContainer.parent is the Platforms object made in BuildBlocks, where the
            // PlatformBlocksManager lives.
            Add<JumpGame>(game, "platformBlocksManager", blocksContainer.parent.GetComponent<Jump.Platforms.PlatformBlocksManager>(),
                "pauseInterface", pause, "HudCrystalUI", crystalGroup, "crystalUI", crystalTarget,
                "destructionTrigger", destruction, "playerDestructionTrigger", playerDestruction,
                "initialDestructionTrigger", initialDestruction, "startFollowCameraPosition", followStart,
                "activationTrigger", activation, "launchTarget", launchTarget, "backgroundsPool", backgrounds,
                "wordsPool", words, "leoPrefab", PlayerTemplate("Leo"), "leonorPrefab", PlayerTemplate("Leonor"),
                "playerStartPosition", playerStart, "playerCameraTopLimit", topLimit, "loseTransition", loseTransition,
                "environment", environment, "mainCamera", camera);
        }

        /// <summary>
        /// The empty sphere image is shown first, with the acquired sprite and word particle handed
        /// over as separate fields.
        /// </summary>
        static SphereHUD SphereHUDTemplate()
        {
            GameObject sphere = Template("SphereHUD");
            sphere.AddComponent<RectTransform>();
            GameObject particle = Template("WordParticle");
            Add<ParticleSystem>(particle);
            return Add<SphereHUD>(sphere, "texts", new[] { Add<TextMeshProUGUI>(Ui("Word", sphere)) },
                "image", Add<Image>(sphere, "sprite", Art("EmptySphere")), "aquiredImage", Art("WordSphere"),
                "aquireWordParticle", particle);
        }

        /// <summary>
        /// Adds a Button on a new UI object; active false creates it hidden.
        /// </summary>
        static Button Button(string name, GameObject parent, bool active = true)
        {
            return Add<Button>(Ui(name, parent, active));
        }

        /// <summary>The pause button, pause menu, lose panel, settings panel, the black screen of the
        /// lose transition and the tilt hint of the jump tutorial.</summary>
        static PauseInterface BuildInterface(out CanvasGroup blackScreen)
        {
            // A canvas with no parent, separate from the camera-borne HUD.
            GameObject canvas = Ui("JumpCanvas", null);
            // The pause button starts inactive.
            Button pauseButton = Button("PauseButton", canvas, false);
            GameObject blur = Ui("Blur", canvas, false);
            // Blur, pause menu and lose panel all start inactive and fully transparent.
            CanvasGroup blurGroup = Add<CanvasGroup>(blur, "alpha", 0f);
            GameObject menu = Ui("PauseMenu", canvas, false);
            CanvasGroup menuGroup = Add<CanvasGroup>(menu, "alpha", 0f);

            GameObject settings = Ui("SettingsPanel", canvas, false);
            SettingsPanel settingsPanel = Add<SettingsPanel>(settings, "closeButton", Button("Close", settings),
                "musicSlider", BootScene.VolumeSlider<MusicSlider, MusicSliderButton>("Music", settings),
                "fxSlider", BootScene.VolumeSlider<FXSlider, FXSliderButton>("FX", settings));

            GameObject lose = Ui("LosePanel", canvas, false);
            LosePanel losePanel = Add<LosePanel>(lose, "losePanel", Add<CanvasGroup>(lose, "alpha", 0f), "blur", blurGroup,
                "restartButton", Button("Retry", lose), "homeButton", Button("Home", lose));

            // The black screen starts active but at alpha 0.
            GameObject black = Ui("BlackScreen", canvas);
            blackScreen = Add<CanvasGroup>(black, "alpha", 0f);

            GameObject tutorial = Ui("JumpTutorial", canvas);
            GameObject tilt = Ui("Tilt", tutorial, false);
            // The tilt image starts inactive and transparent.
            Add<JumpTutorial>(tutorial, "jumpTiltImage", Add<CanvasGroup>(tilt, "alpha", 0f));

            // The pause interface gets its own Play, Retry, Home and Settings buttons, plus the
            // same blur group the lose panel uses.
            return Add<PauseInterface>(canvas, "losePanel", losePanel, "blur", blurGroup, "pauseMenu", menuGroup,
                "pauseButton", pauseButton, "playButton", Button("Play", menu), "retryButton", Button("Retry", menu),
                "homeButton", Button("Home", menu), "settingButton", Button("Settings", menu), "settingsPanel", settingsPanel);
        }
    }
}
