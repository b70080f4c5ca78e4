/*
 * Adds the Animator's Activate trigger to the base full-opacity activation.
 */
using UnityEngine;

namespace StoryGame.Animation
{
    public class Jiggable : AnimationElement
    {
        protected override void ActivateBehaviours()
        {
            base.ActivateBehaviours();

            animator.SetTrigger("Activate");
        }
    }
}
