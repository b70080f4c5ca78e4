// The Game scene's builder (the stand-in for its scene file): the game manager and its events,
// the tutorial and notifications managers, the debug UI and the flying crystal template.
using UnityEngine;
using UnityEngine.UI;
using Game;
using Game.Tutorial;
using App.Notifications;
using static Example.Build;

namespace Example
{
    public static class GameScene
    {
        public static void Build()
        {
            GameObject crystal = Template("FlyingCrystal");
            Add<SpriteRenderer>(crystal, "sprite", Art("Crystal"));
            Crystal_Template(crystal);

            GameObject canvas = Ui("GameCanvas", null);
            GameObject debugUI = Ui("DebugUI", canvas, false);
            GameObject reset = Ui("Reset", debugUI);
            Add<Button>(reset);
            Add<GameDebugEvents>(debugUI, "resetStoryButton", reset.GetComponent<Button>());
            GameObject winUI = Ui("WinUI", canvas, false);

            GameObject manager = Obj("GameManager");
            Add<GameManager>(manager, "crystal", crystal.GetComponent<Game.Crystals.Crystal>(), "debugUI", debugUI, "winUI", winUI);
            Add<GameEvents>(manager);
            Add<TutorialManager>(Obj("TutorialManager"));
            Add<NotificationsManager>(Obj("NotificationsManager"));
        }

        static void Crystal_Template(GameObject crystal)
        {
            Rigidbody2D body = Add<Rigidbody2D>(crystal, "gravityScale", 0f);
            Add<Game.Crystals.Crystal>(crystal, "rb", body);
        }
    }
}
