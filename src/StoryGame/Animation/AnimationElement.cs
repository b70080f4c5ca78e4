/*
 * Base for story-board animation elements. Initialize caches the Animator and the child
 * SpriteRenderer, then switches the element between full opacity and a faded 0.4 alpha. Subclasses
 * extend the two behaviour hooks.
 */
using UnityEngine;
using Utilities.Inspector;

namespace StoryGame.Animation
{
    public class AnimationElement : MonoBehaviour
    {
        protected Animator animator;
        protected SpriteRenderer spriteRenderer;

        [Header("STATES"), ReadOnly, SerializeField] protected bool isActive;

        // ---------- ACTIVATIONS ---------- \\

        public virtual void Initialize(bool activate)
        {
            // Components are fetched on every Initialize call. isActive stays false until
            // Initialize(true), so subclasses' Update methods do not touch spriteRenderer before
            // it is cached.
            animator = GetComponent<Animator>();
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();

            isActive = activate;

            if (activate)
            {
                ActivateBehaviours();
            }
            else{
                DeactivateBehaviours();
            }
        }

        protected virtual void ActivateBehaviours()
        {
            spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
        }

        protected virtual void DeactivateBehaviours()
        {
            spriteRenderer.color = new Color(1f, 1f, 1f, 0.4f);
        }
    }
}
