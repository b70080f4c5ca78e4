/*
 * Monster that catches spheres. A tongue hit pulls the sphere into the mouth while shrinking it
 * and fires a catch trigger chosen by sphere type. Body hits are ignored. A brain hit with the
 * right word hides the sphere and fires the squeeze trigger; any other word is caught as on a
 * tongue hit.
 */
using UnityEngine;
using Utilities.Transitions;

namespace StoryGame.Game_Board
{
    public class StaticDown : StoryMonster
    {
        [Header("SPECIFIC TWEAKS"), SerializeField] float prepareEatTime = 0.2f;

        public override void TongueHit(Sphere sphere)
        {
            sphereGrabbed = sphere;
            sphereGrabbed.DisableSphere();

            Transition.MoveBetweenPoints(
                sphereGrabbed.transform, sphereGrabbed.transform.position, mouthPosition.position,
                prepareEatTime, 0f, iTween.EaseType.easeInOutQuad
                );

            // The target is a fraction of the current scale: a scale of 2 tweens to 0.8 over
            // prepareEatTime.
            Transition.Scale(sphereGrabbed.transform, sphere.transform.localScale / 2.5f, prepareEatTime, false, iTween.EaseType.easeInOutQuad);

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

            if (WordIsCorrect(sphereGrabbed.Word))
            {
                sphereGrabbed.gameObject.SetActive(false);
                animator.SetTrigger("Squeezed");
            }

            else
            {
                // A wrong word still leaves the sphere in sphereGrabbed, so later eat or spit
                // calls act on it.
                TongueHit(sphereGrabbed);
            }
        }
    }
}
