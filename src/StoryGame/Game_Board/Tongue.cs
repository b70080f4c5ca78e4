/*
 * Monster variant that swallows spheres at once. A tongue hit hides the sphere and fires a catch
 * trigger chosen by sphere type. Body hits are ignored. A brain hit hides the sphere first, then
 * fires the squeeze trigger on the right word or falls back to the tongue catch.
 */
using UnityEngine;

namespace StoryGame.Game_Board
{
    public class Tongue : StoryMonster
    {
        public override void TongueHit(Sphere sphere)
        {

            sphereGrabbed = sphere;
            // Unlike the static monsters, this one hides the sphere immediately, with no move or
            // shrink tween.
            sphereGrabbed.gameObject.SetActive(false);


            switch (sphere.type)
            {
                case SphereType.Metal:
                    animator.SetTrigger("Metal Catched");
                    break;

                case SphereType.Flavor:
                    animator.SetTrigger("Color Catched");
                    break;

                default:
                    animator.SetTrigger("Normal Catched");
                    break;
            }
        }

        public override void BodyHit(Sphere sphere)
        {
        }

        public override void BrainHit(Sphere sphere)
        {
            sphereGrabbed = sphere;
            // Because the sphere is hidden before the word check, it is hidden on both outcomes.
            sphereGrabbed.gameObject.SetActive(false);

            if (WordIsCorrect(sphereGrabbed.Word))
            {
                animator.SetTrigger("Squeezed");
            }

            else
            {
                TongueHit(sphereGrabbed);
            }
        }
    }
}
