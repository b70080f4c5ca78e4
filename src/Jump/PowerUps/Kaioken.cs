/*
 * Kaioken is added to the player object by PowerUpPickUp and flies the player straight up for a
 * fixed time. Start looks up sibling components on the same object and starts two coroutines in
 * the same frame. ModifyPlayer freezes physics, makes the player invincible and starts flight
 * after prepareTime. RestorePlayer waits prepareTime plus invincibilityTime, then undoes those
 * changes and removes the component. With the defaults, the flight lasts 2 s at 35 units per
 * second, about 70 units.
 */
using System.Collections;
using Audio;
using Jump.Player;
using UnityEngine;

namespace Jump.PowerUps
{
    public class Kaioken : MonoBehaviour
    {
        #region COMPONENTS

        private PlayerController playerController;
        private PlayerJumping playerJumping;
        private PlayerMoving playerMoving;
        private new Rigidbody rigidbody;
        private new Animator animator;

        #endregion COMPONENTS

        #region VARIABLES

        //MODIFIERS
        [Header("MODIFIERS")]
        [SerializeField]
        private float invincibilityTime = 2f;

        [SerializeField]
        private float flightSpeed = 35f;

        [SerializeField]
        private float prepareTime = 0.15f;

        /// <summary>
        /// Set by ModifyPlayer after the wind-up and cleared by RestorePlayer; FixedUpdate moves
        /// the player only while it is true.
        /// </summary>
        private bool enableKaioken;

        #endregion VARIABLES

        #region MAIN METHODS

        private void Start()
        {
            //Audio
            AudioPool.Instance.PlayJumpAudio(JumpAudio.Kaioken);

            //Get player components
            playerController = GetComponent<PlayerController>();
            playerJumping = GetComponent<PlayerJumping>();
            playerMoving = GetComponent<PlayerMoving>();
            rigidbody = GetComponent<Rigidbody>();
            animator = GetComponent<Animator>();

            StartCoroutine(ModifyPlayer());
            // Both coroutines start together, which is why RestorePlayer's wait includes
            // prepareTime.
            StartCoroutine(RestorePlayer());
        }

        private void FixedUpdate()
        {
            if (enableKaioken)
            {
                // Moves the transform directly because gravity and PlayerJumping are off during
                // flight.
                transform.Translate(Vector3.up * flightSpeed * Time.deltaTime, Space.World);
            }
        }

        #endregion MAIN METHODS

        private IEnumerator ModifyPlayer()
        {
            //Set up power up tell, invincibility and disable jumping and movement
            animator.SetTrigger("Kaioken");

            playerController.invincible = true;
            // Disabling PlayerJumping stops its gravity, speed clamp and collider toggling during
            // the flight.
            playerJumping.enabled = false;

            rigidbody.useGravity = false;
            rigidbody.velocity = Vector3.zero;

            yield return new WaitForSeconds(prepareTime);

            enableKaioken = true;
        }

        private IEnumerator RestorePlayer()
        {
            yield return new WaitForSeconds(invincibilityTime + prepareTime);

            //Remove power up tell
            animator.SetTrigger("EndPowerUp");

            //Stop translation
            enableKaioken = false;

            //Re-enable physics
            playerJumping.enabled = true;
            rigidbody.useGravity = true;

            //Disable invincibility
            playerController.invincible = false;

            Destroy(this);
        }

        /// <summary>
        /// Stops the timed restore and removes the component. Gravity, invincibility and
        /// PlayerJumping stay as ModifyPlayer left them.
        /// </summary>
        public void ForceRemoval()
        {
            StopAllCoroutines();

            animator.SetTrigger("EndPowerUp");

            Destroy(this);
        }
    }
}
