// The Story scene's board: the page (lines, word and monster templates with their clips), the
// progress bar, the obstacles pivot and the animation board's decoration pools.
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using StoryGame.Animation;
using StoryGame.Game_Board;
using StoryGame.Progress;
using static Example.Build;

namespace Example
{
    public static partial class StoryScene
    {
        /// <summary>Lines on the page: the most a segment of the stories has.</summary>
        const int Lines = 3;

        static Board BuildBoard(GameObject environment, out Page page)
        {
            GameObject board = Obj("Board", environment);
            page = BuildPage(board);

            GameObject progress = Ui("ProgressBar", board).At(0, -4.5f);
            ProgressBar progressBar = Add<ProgressBar>(progress, "sliderComponent", Add<Slider>(Ui("Slider", progress)),
                "currentTexts", new[] { Add<TextMeshProUGUI>(Ui("Current", progress)) },
                "maxTexts", new[] { Add<TextMeshProUGUI>(Ui("Max", progress)) });

            GameObject pivot = Obj("Obstacles", board).At(0, -1.5f);
            return Add<Board>(board, "animationBoard", BuildAnimationBoard(board), "page", page,
                "obstaclesPivot", pivot.transform, "progressBar", progressBar);
        }

        static Page BuildPage(GameObject board)
        {
            GameObject page = Obj("Page", board);
            var lines = new Transform[Lines];
            for (int i = 0; i < Lines; i++) lines[i] = Obj("Line" + (i + 1), page).At(-2.5f, 3.5f - 1.5f * i).transform;

            GameObject word = Template("Word");
            Add<Word>(word, "textMeshes", new[] { Add<TextMeshPro>(Obj("Text", word)), Add<TextMeshPro>(Obj("Highlight", word)) });

            // Indexed by the monster numbers of the stories' lines (0 to 2); Reversible comes last.
            return Add<Page>(page, "lines", lines, "wordPrefab", word.GetComponent<Word>(), "wordSpacing", 0.3f,
                "monsterPrefabs", new StoryMonster[] {
                    Monster<StaticDown>("StaticDown", false, true), Monster<StaticUp>("StaticUp", true, true),
                    Monster<Tongue>("Tongue", false, false), Monster<Reversible>("Reversible", false, false) });
        }

        /// <summary>A monster template: brain, tongue and body parts, its mouth, spit and poof points,
        /// and its clips. A catch is eaten, but a flavor sphere (immune to eating) is spat back;
        /// monsters that pull the sphere to their mouth hide it when it gets there.</summary>
        static StoryMonster Monster<T>(string name, bool givesGems, bool pullsToMouth) where T : StoryMonster
        {
            GameObject monster = Template(name);

            Animator animator = monster.AddComponent<Animator>();
            animator.Clip("Squeezed", 0.5f, "MonsterKilled");
            foreach (string catched in new[] { "Normal Catched", "Metal Catched", "Color Catched" })
            {
                if (pullsToMouth) animator.Clip(catched, 0.2f, "DissapearSphere");
                animator.Clip(catched, 0.6f, catched == "Color Catched" ? "SpitSphere" : "SphereEaten");
            }

            GameObject parts = Obj("Monster", monster);
            GameObject brain = Obj("Brain", parts).At(0, 0.4f);
            Add<SphereCollider>(brain, "isTrigger", true);
            Add<StoryGame.Game_Board.Monster.Brain>(brain, "givesGems", givesGems);
            GameObject tongue = Obj("Tongue", parts).At(0, -0.5f);
            Add<BoxCollider>(tongue, "isTrigger", true);
            Add<StoryGame.Game_Board.Monster.Tongue>(tongue);
            GameObject body = Obj("Body", Obj("MonsterParts", monster));
            Add<CapsuleCollider>(body, "isTrigger", true);
            Add<StoryGame.Game_Board.MonsterParts.Body>(body);

            GameObject explosion = Template("Explosion");
            Add<ParticleSystem>(explosion);
            return Add<T>(monster, "explosionPrefab", explosion.transform, "poofPosition", Obj("Poof", monster).transform,
                "spitPosition", Obj("Spit", monster).At(0, -1.2f).transform, "mouthPosition", Obj("Mouth", monster).At(0, -0.3f).transform,
                "spitForce", new Vector2(0, -4f));
        }

        /// <summary>One pool per story, named after it, each with the four kinds of element;
        /// the pools start hidden until the board lights one.</summary>
        static AnimationBoard BuildAnimationBoard(GameObject board)
        {
            GameObject animationBoard = Obj("AnimationBoard", board);
            var pools = new AnimationElementsPool[BootScene.StoryNames.Length];
            for (int i = 0; i < pools.Length; i++)
            {
                GameObject pool = Obj(BootScene.StoryNames[i], animationBoard, false);
                pools[i] = Add<AnimationElementsPool>(pool, "name", BootScene.StoryNames[i], "elements", new AnimationElement[] {
                    Element<Clickable>("Clickable", pool, true), Element<Jiggable>("Jiggable", pool),
                    Movable<HorizontalMovable>("HorizontalMovable", pool, "leftLimit", new Vector3(-2, 0), "rightLimit", new Vector3(2, 0)),
                    Movable<VerticalMovable>("VerticalMovable", pool, "topLimit", new Vector3(0, 2), "bottomLimit", new Vector3(0, -2)) });
            }
            return Add<AnimationBoard>(animationBoard, "pools", pools);
        }

        static GameObject ElementObject(string name, GameObject pool, bool clickable)
        {
            GameObject element = Obj(name, pool);
            element.AddComponent<Animator>();
            Add<SpriteRenderer>(Obj("Sprite", element), "sprite", Art(name));
            if (clickable) Add<BoxCollider>(element);
            return element;
        }

        static T Element<T>(string name, GameObject pool, bool clickable = false) where T : AnimationElement
        {
            return Add<T>(ElementObject(name, pool, clickable));
        }

        static T Movable<T>(string name, GameObject pool, string limitA, Vector3 a, string limitB, Vector3 b) where T : AnimationElement
        {
            GameObject element = ElementObject(name, pool, false);
            return Add<T>(element, limitA, Obj(Capital(limitA), element).At(a.x, a.y).transform, limitB, Obj(Capital(limitB), element).At(b.x, b.y).transform);
        }

        static string Capital(string field) { return char.ToUpper(field[0]) + field.Substring(1);
        }
    }
}
