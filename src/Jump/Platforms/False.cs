/*
 * Fake platform the player passes through. Awake turns its collider into a trigger. On the
 * player's touch, the collider is destroyed, the Break animation trigger is set and the fake sound
 * plays.
 */
using UnityEngine;
using Audio;
using Utilities.Transitions;

namespace Jump.Platforms
{
    public class False : Platform
    {
        #region - Variables -

        Animator animator;

        [Header("FADING")]
        [SerializeField] private float fadeTime = 0.6f;
        #endregion
        #region - Methods -

        protected override void Awake()
        {
            base.Awake();
            animator = GetComponent<Animator>();
            // As a trigger, the collider reports contact without holding the player up.
            collider.isTrigger = true;
        }
        void OnTriggerEnter(Collider trigger)
        {
            if(trigger.gameObject.tag == "Player")
            {
                Destroy(collider);
                Dissapear();
            }
        }

        private void Dissapear()
        {
            animator.SetTrigger("Break");

            AudioPool.Instance.PlayJumpAudio(JumpAudio.Fake);
        }

        private void DestroyPlatform()
        {
            Destroy(gameObject);
        }
        #endregion
    }
}
