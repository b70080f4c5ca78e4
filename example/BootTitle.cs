// The boot scene's title page: the mini-tutorial playground (hand, word spheres, monster, crystals),
// the play button, the tilt hint and the bottom bar, with the animator clips the scripts expect.
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Interfaces;
using Interfaces.Title;
using static Example.Build;

namespace Example
{
    public static partial class BootScene
    {
        /// <summary>The page-turn clip: the container turns (0 or 180 degrees), then input comes back.</summary>
        static void PageTurnClips(Animator animator, Transform container)
        {
            animator.Clip("Next", 0.5f, a => container.localEulerAngles = new Vector3(0, 180, 0))
                    .Clip("Next", 0.5f, "ActivateEventSystem")
                    .Clip("Previous", 0.5f, a => container.localEulerAngles = Vector3.zero)
                    .Clip("Previous", 0.5f, "ActivateEventSystem");
        }

        static TitleInterface BuildTitle(GameObject canvas)
        {
            GameObject titleObject = Ui("Title", canvas, false);
            GameObject container = Ui("Container", titleObject);
            PageTurnClips(titleObject.AddComponent<Animator>(), container.transform);

            GameObject playground = Obj("Playground", container);
            GameObject spawner = Obj("Spawner", playground).At(0, 3);
            GameObject spheres = Obj("Spheres", playground);

            GameObject sphere = Template("Sphere").Tagged("Sphere");
            // The sphere's artificial gravity (+z) holds it on the playground's back wall: with no
            // collisions here, the frozen z stands in for that wall, so tilting rolls it in x and y.
            Add<Rigidbody>(sphere, "useGravity", false, "constraints", RigidbodyConstraints.FreezePositionZ);
            Add<SphereCollider>(sphere);
            Add<TextMeshPro>(Obj("Label", sphere));
            Add<Sphere>(sphere);

            GameObject hand = Obj("Hand", playground).At(0, 4);
            Add<SpriteRenderer>(Obj("HandSprite", hand));
            hand.AddComponent<Animator>().Clip("Position_Words", 0.5f, "PositionNextWord");
            HandController handController = Add<HandController>(hand, "sphereSpawner", spawner.transform, "sphereParent", spheres.transform,
                "spherePrefab", sphere.GetComponent<Sphere>(), "closedHand", Art("ClosedHand"), "openHand", Art("OpenHand"));

            GameObject monsterObject = Obj("Monster", playground).At(0, -3);
            monsterObject.AddComponent<Animator>().Clip("Squeezed", 0.6f, "MonsterKilled").Clip("Normal Catched", 0.6f, "SphereEaten");
            Monster monster = Add<Monster>(monsterObject);
            GameObject brain = Obj("Brain", monsterObject);
            Add<SphereCollider>(brain, "isTrigger", true);
            Add<Interfaces.Title.MonsterParts.Brain>(brain);
            GameObject body = Obj("Body", monsterObject);
            Add<BoxCollider>(body, "isTrigger", true);
            Add<Interfaces.Title.MonsterParts.Body>(body);

            var crystals = new StoryGame.Collectibles.Crystal[3];
            for (int i = 0; i < crystals.Length; i++)
            {
                GameObject crystal = Obj("Crystal" + (i + 1), playground, false).At(i - 1, 0);
                Add<SphereCollider>(crystal, "isTrigger", true);
                crystals[i] = Add<StoryGame.Collectibles.Crystal>(crystal, "isTutorial", true);
            }

            GameObject playButton = Ui("PlayButton", container, false);
            Add<Button>(Ui("Button", playButton));
            Add<PlayButton>(playButton);

            GameObject tilt = Ui("Tilt", container);
            GameObject bottomBar = Ui("BottomBar", container);

            return Add<TitleInterface>(titleObject, "mainContainer", container.transform, "playground", playground,
                "playButton", playButton, "hand", handController, "bottomBar", Add<CanvasGroup>(bottomBar),
                "monster", monster, "tilt", Add<CanvasGroup>(tilt, "alpha", 0f), "crystals", crystals);
        }
    }
}
