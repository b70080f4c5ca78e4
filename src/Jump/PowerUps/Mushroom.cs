/*
 * Mushroom is added to the player by PowerUpPickUp and makes the player giant and invincible for a
 * fixed time. Start records the current jump strength and starts two coroutines together.
 * ModifyPlayer freezes the player during the grow animation, then re-enables it with a scaled
 * jump. RestorePlayer waits invincibilityTime, freezes the player again for the shrink, then
 * restores everything and removes itself. With the defaults, the player is giant from 0.75 s to 10
 * s and invincible until 10.75 s.
 */
using System.Collections;
using Audio;
using Jump.Player;
using UnityEngine;

namespace Jump.PowerUps
{
    public class Mushroom : MonoBehaviour
    {
        #region COMPONENTS

        private PlayerController playerController;
        private PlayerJumping playerJumping;
        private PlayerMoving playerMoving;
        private new Rigidbody rigidbody;
        private new Collider collider;
        private new Animator animator;

        #endregion COMPONENTS

        #region VARIABLES

        //MODIFIERS
        [Header("MODIFIERS")]
        [SerializeField]
        private float invincibilityTime = 10f;

        [SerializeField]
        private float jumpMultiplier = 1f;

        [SerializeField]
        private float sizeMultiplier = 3f;

        [SerializeField]
        private float sizingTime = 0.75f;

        private float previousJumpStrength;
        private Vector3 previousSize;

        #endregion VARIABLES

        #region MAIN METHODS

        private void Start ()
        {
            //Audio
            AudioPool.Instance.PlayJumpAudio(JumpAudio.Mushroom);

            //Get components from the player
            playerController = GetComponent<PlayerController>();
            playerJumping = GetComponent<PlayerJumping>();
            playerMoving = GetComponent<PlayerMoving>();
            rigidbody = GetComponent<Rigidbody>();
            collider = GetComponent<Collider>();
            animator = GetComponent<Animator>();

            //GetPlayer
            previousJumpStrength = playerJumping.jumpStrength;
            previousSize = transform.localScale;

            StartCoroutine(ModifyPlayer());
            StartCoroutine(RestorePlayer());
        }

        #endregion MAIN METHODS

        private IEnumerator ModifyPlayer()
        {
            // Set invincibility and disable jumping and movement
            playerController.giant = true;
            playerController.invincible = true;

            // Jumping, movement and gravity are paused so the player hangs still while the grow
            // animation plays.
            playerJumping.enabled = false;
            playerJumping.disableExtraGravity = true;

            playerMoving.enabled = false;
            rigidbody.useGravity = false;
            rigidbody.velocity = Vector3.zero;

            //Set size
            animator.SetTrigger("Mushroom");

            yield return new WaitForSeconds(sizingTime);

            //Enable jumping and movement
            playerJumping.enabled = true;
            playerJumping.disableExtraGravity = false;
            playerMoving.enabled = true;
            rigidbody.useGravity = true;

            //Set values
            playerJumping.jumpStrength = previousJumpStrength * jumpMultiplier;
        }


        /// <summary>
        /// The wait starts at pickup, in parallel with ModifyPlayer, so the sizing time counts
        /// toward invincibilityTime.
        /// </summary>
        private IEnumerator RestorePlayer()
        {
            yield return new WaitForSeconds(invincibilityTime);

            //Change state
            animator.SetTrigger("EndPowerUp");

            // Cleared at the start of the shrink, so jumps from here on use the normal sound.
            playerController.giant = false;

            // Set invincibility and disable jumping and movement
            playerJumping.enabled = false;
            playerJumping.disableExtraGravity = true;

            playerMoving.enabled = false;
            rigidbody.useGravity = false;
            rigidbody.velocity = Vector3.zero;

            yield return new WaitForSeconds(sizingTime);

            //Enable jumping and movement
            playerJumping.enabled = true;
            playerJumping.disableExtraGravity = false;
            playerMoving.enabled = true;
            rigidbody.useGravity = true;

            // Invincibility lasts through the shrink and ends only once control returns.
            playerController.invincible = false;

            //Set values
            playerJumping.jumpStrength = previousJumpStrength;

            Destroy(this);
        }


        /// <summary>
        /// Stops both coroutines and removes the component; jump strength, giant, invincibility and
        /// any paused scripts keep their current values.
        /// </summary>
        public void ForceRemoval()
        {
            StopAllCoroutines();

            animator.SetTrigger("EndPowerUp");

            Destroy(this);
        }
    }
}
