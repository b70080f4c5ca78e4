// The Jump scene's backgrounds: the Jungle set of block backgrounds (start, middle, pre-end, end) and
// the parallax layers (beginning, repeat, end) that scroll slower than the camera, with a particle layer.
using UnityEngine;
using Jump.Backgrounds;
using static Example.Build;

namespace Example
{
    public static partial class JumpScene
    {
        /// <summary>
        /// Builds the block background pool and the parallax layers. The parallax follows the
        /// camera and uses parallaxDeath as its death trigger.
        /// </summary>
        static BackgroundsPool BuildBackgrounds(Transform camera, Transform parallaxDeath)
        {
            // A single Jungle set, matching the pool's chosen backgroundType.
            BackgroundsPool pool = Add<BackgroundsPool>(Obj("Backgrounds"), "backgroundType", BackgroundType.Jungle,
                "backgrounds", new[]
                {
                    new Backgrounds
                    {
                        type = BackgroundType.Jungle,
                        startBackgrounds = new[] { Art("JungleStart") },
                        middleBackgrounds = new[] { Art("JungleMiddle1"), Art("JungleMiddle2") },
                        pre_EndBackgrounds = new[] { Art("JunglePreEnd") },
                        endBackgrounds = new[] { Art("JungleEnd") },
                    }
                });

            GameObject parallax = Obj("Parallax");
            Add<ParallaxManager>(parallax, "relativeObject", camera, "deathTrigger", parallaxDeath);

            // One element is a screen tall (a placeholder sprite is one unit square).
            GameObject element = Template("ParallaxElement");
            element.transform.localScale = new Vector3(6, BlockHeight, 1);
            ParallaxElement elementTemplate = Add<ParallaxElement>(element, "spriteRenderer", Add<SpriteRenderer>(element));
            Sprite[] repeat = { Art("JungleTrees1"), Art("JungleTrees2") };
            // The beginning layer sits at y = -5 on layer -2 with 2 elements. The repeat layer
            // sits at y = 5 on layer -3 with 3 elements. All three layers share one element
            // template and the same two repeat sprites.
            Add<ParallaxBlock>(Obj("Beginning", parallax).At(0, -5), "parallaxElementPrefab", elementTemplate,
                "beginning", Art("JungleGround"), "repeat", repeat, "IsBeginning", true, "layer", -2, "elements", 2);
            Add<ParallaxBlock>(Obj("Repeat", parallax).At(0, 5), "parallaxElementPrefab", elementTemplate,
                "repeat", repeat, "IsRepeat", true, "layer", -3, "elements", 3);
            // The end layer uses the sky sprite at the origin, on layer -1, with goTop set.
            Add<ParallaxBlock>(Obj("End", parallax), "parallaxElementPrefab", elementTemplate,
                "end", new[] { Art("JungleSky") }, "IsEnd", true, "goTop", true, "layer", -1);

            // The particle layer is a child of the parallax root.
            GameObject particles = Obj("Particles", parallax);
            Add<ParticleSystem>(particles);
            Add<ParallaxParticle>(particles);
            return pool;
        }
    }
}
