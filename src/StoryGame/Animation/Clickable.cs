/*
 * Fires the Animator's Pressed trigger on mouse down and its Clicked trigger on a release over the
 * same collider, both only while the element is active.
 */
using UnityEngine;

namespace StoryGame.Animation
{
    public class Clickable : AnimationElement
    {
        private void OnMouseDown()
        {
            if (isActive)
            {
                animator.SetTrigger("Pressed");
            }
        }

        private void OnMouseUpAsButton()
        {
            if (isActive)
            { 
                animator.SetTrigger("Clicked");
            }
        }
    }
}
