/*
 * Star makes the player invincible for a set time, shows the aura and scales the jump strength.
 * Start applies these changes and schedules RestorePlayer with Invoke. RestorePlayer and
 * ForceRemoval both end by destroying the component, and OnDestroy then stops the secondary music.
 */
using Audio;
using Jump.Player;
using UnityEngine;

namespace Jump.PowerUps
{
    public class Star : MonoBehaviour
    {
        #region COMPONENTS

        private PlayerController playerController;
        private PlayerJumping playerJumping;

        #endregion COMPONENTS

        #region VARIABLES

        //MODIFIERS
        [Header("MODIFIERS")]
        [SerializeField]
        private float invincibilityTime = 7f;

        [SerializeField]
        private float jumpMultiplier = 1f;

        private float previousJumpStrength;

        #endregion VARIABLES

        #region MAIN METHODS

        private void Start ()
        {
            //Get components from the player
            playerController = GetComponent<PlayerController>();
            playerJumping = GetComponent<PlayerJumping>();

            //GetPlayer
            previousJumpStrength = playerJumping.jumpStrength;

            //Set invincibility and heights
            ModifyPlayer();

            // Invoke looks up the method by name, so renaming RestorePlayer would break the
            // restore.
            Invoke("RestorePlayer",invincibilityTime);

            //Audio
            AudioPool.Instance.PlayJumpAudio(JumpAudio.Star);
        }

        /// <summary>
        /// Runs whenever the component goes away, whether through the timed restore, forced removal
        /// or destruction of the player.
        /// </summary>
        private void OnDestroy()
        {
            AudioManager.StopSecondaryMusic();
        }

        #endregion MAIN METHODS

        private void ModifyPlayer()
        {
            //Set invincibility and heights
            playerController.invincible = true;

            // The default multiplier of 1 leaves the jump strength unchanged.
            playerJumping.jumpStrength = previousJumpStrength * jumpMultiplier;

            playerController.aura.SetActive(true);
        }

        private void RestorePlayer()
        {
            playerController.invincible = false;

            playerJumping.jumpStrength = previousJumpStrength;

            playerController.aura.SetActive(false);

            Destroy(this);
        }

        /// <summary>
        /// Hides the aura and removes the component; invincibility and jump strength keep the
        /// values ModifyPlayer gave them.
        /// </summary>
        public void ForceRemoval()
        {
            StopAllCoroutines();

            playerController.aura.SetActive(false);

            Destroy(this);
        }
    }
}
