/*
 * Owns the player's defeat logic and acts as the hub the other player scripts and power-ups reach
 * through Instance. LateUpdate watches the feet against the destruction trigger and calls Fell
 * once. Each defeat path switches off sibling scripts, sets defeated and fires an animator
 * trigger. Fell, BurstInFlames and KnockOut also call JumpGame.Fell, with delays of 0, 1.5 and 1.
 * Eaten holds the player still until Spitted hands over to KnockOut. Frozen must set its flag
 * before KnockOut runs. Dead is the final step, called when the body lands, and shatters the ice
 * if frozen is set.
 */
using Game;
using Audio;
using Jump.Player;
using Jump.PowerUps;
using UnityEngine;

namespace Jump.Player
{
    public class PlayerController : MonoBehaviour
    {
        protected static PlayerController instance;
        /// <summary>
        /// Returns whichever PlayerController last ran Awake; PowerUpPickUp, PlayerJumping and
        /// LoseTransition all read the player through it.
        /// </summary>
        public static PlayerController Instance
        {
            get
            {
                return instance;
            }
        }

        //INVINCIBILITY
        [Header("STATES")]
        public bool invincible = true;

        #region COMPONENTS

        [Header("PARTS")]
        [HideInInspector]
        public new Rigidbody rigidbody;

        [HideInInspector]
        public Animator animator;

        [SerializeField]
        private Transform feet;

        [SerializeField]
        public SpriteRenderer spriteRenderer;

        [SerializeField]
        public GameObject aura;

        //OBJECTS
        [Header("KNOCKOUT")]
        [SerializeField]
        private GameObject stars;

        [Header("ICE")]
        [SerializeField]
        private GameObject frozenSprite;

        [SerializeField]
        private GameObject iceShards;

        /// <summary>
        /// Set only by Frozen; KnockOut reads it to choose the freeze sound over the stars, and
        /// Dead reads it to spawn the ice shards.
        /// </summary>
        public bool frozen;

        /// <summary>
        /// Set by Mushroom while it is active; PlayerJumping.Jump reads it to choose the mushroom
        /// jump sound.
        /// </summary>
        public bool giant;
        #endregion COMPONENTS

        #region VARIABLES

        //KNOCKOUT
        [SerializeField]
        private float strength = 5f;

        [Header("KO")]
        [SerializeField]
        public bool defeated = false;

        [HideInInspector]
        public Vector3 fellPosition;

        //DELEGATES
        public static BasicDelegates.VoidDelegate PlayerLost;

        #endregion VARIABLES

        #region MAIN METHODS

        private void Awake()
        {
            instance = this;

            //Get components
            rigidbody = GetComponent<Rigidbody>();
            animator = GetComponent<Animator>();
        }


        private void LateUpdate()
        {
            // Fell sets defeated, so this guard makes the fall below the trigger fire Fell a
            // single time.
            if (!defeated)
            {
                if (feet.position.y < JumpGame.Instance.playerDestructionTrigger.position.y)
                {
                    fellPosition = transform.position;

                    Fell();
                }
            }
        }

        #endregion

        #region MOVEMENT

        /// <summary>
        /// Freezes the player in place: input scripts are switched off, power-ups are removed and
        /// physics is zeroed. Only the colliders on direct children are disabled, because iterating
        /// a Transform visits its immediate children and not the root or deeper descendants.
        /// </summary>
        public void Stop()
        {
            Debug.Log("PLAYER STOPPED");

            GetComponentInChildren<PlayerMoving>().disableMovement = true;
            GetComponentInChildren<PlayerJumping>().disableScript = true;
            GetComponentInChildren<PlayerCameraFollow>().StopFollowing();

            ForceRemovalOfPowerUps();

            rigidbody.useGravity = false;
            rigidbody.velocity = Vector3.zero;
            rigidbody.mass = 0f;

            foreach (Transform child in transform)
            {
                Collider collider = child.gameObject.GetComponent<Collider>();

                if (collider != null)
                {
                    collider.enabled = false;
                }
            }
        }

        #endregion MOVEMENT

        #region PLAYER STATES

        public void PortalEntered(Vector3 portalPosition)
        {
            Stop();

            Destroy(gameObject);
        }

        /// <summary>
        /// Used when the player drops below the destruction trigger. The camera follow component is
        /// disabled outright rather than through StopFollowing.
        /// </summary>
        public void Fell()
        {
            if (GameManager.Instance.PlayingTutorial)
            {
                Game.Tutorial.TutorialManager.Instance.jumpTutorial.HideJumpTilt();
            }

            GetComponentInChildren<PlayerCameraFollow>().enabled = false;
            GetComponentInChildren<PlayerMoving>().disableMovement = true;

            // Only the Y position stays free, so the body keeps falling straight down under
            // gravity.
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

            JumpGame.Fell(0);

            ForceRemovalOfPowerUps();

            defeated = true;

            animator.SetTrigger("Fell");

            print("By Fell");
        }

        /// <summary>
        /// Launches the player upward at twice the knockout speed; with strength 5 the new vertical
        /// velocity is 10.
        /// </summary>
        public void BurstInFlames()
        {
            if (GameManager.Instance.PlayingTutorial)
            {
                Game.Tutorial.TutorialManager.Instance.jumpTutorial.HideJumpTilt();
            }

            GetComponentInChildren<PlayerCameraFollow>().enabled = false;
            GetComponentInChildren<PlayerMoving>().disableMovement = true;

            PlayerLost();

            AudioPool.Instance.PlayJumpAudio(JumpAudio.Burn);

            // The two-argument Vector3 constructor sets z to 0 while keeping the current x
            // velocity.
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, strength * 2);

            JumpGame.Fell(1.5f);

            defeated = true;

            animator.SetTrigger("BurstedInFlames");

            print("Bursted into flames");
        }

        public void Frozen()
        {
            // The flag is set before KnockOut so that KnockOut plays the freeze sound and skips
            // the stars.
            frozen = true;
            frozenSprite.SetActive(true);

            AudioPool.Instance.PlayJumpAudio(JumpAudio.Freeze);

            KnockOut();
        }

        public void KnockOut()
        {
            if (GameManager.Instance.PlayingTutorial)
            {
                Game.Tutorial.TutorialManager.Instance.jumpTutorial.HideJumpTilt();
            }

            GetComponentInChildren<PlayerCameraFollow>().enabled = false;
            GetComponentInChildren<PlayerMoving>().disableMovement = true;

            PlayerLost();

            rigidbody.velocity = new Vector3(rigidbody.velocity.x, strength);

            JumpGame.Fell(1);

            if (!frozen)
            {
                stars.SetActive(true);
                AudioPool.Instance.PlayJumpAudio(JumpAudio.KO);
            }
            else
            {
                AudioPool.Instance.PlayJumpAudio(JumpAudio.Freeze);
            }

            defeated = true;

            animator.SetTrigger("KnockedOut");

            print("Knocked Out");
        }

        /// <summary>
        /// Does not set defeated. Gravity and velocity are cleared so the player hangs in place
        /// until Spitted is called.
        /// </summary>
        public void Eaten()
        {
            if (GameManager.Instance.PlayingTutorial)
            {
                Game.Tutorial.TutorialManager.Instance.jumpTutorial.HideJumpTilt();
            }

            GetComponentInChildren<PlayerMoving>().disableMovement = true;
            GetComponentInChildren<PlayerJumping>().disableJumping = true;
            GetComponentInChildren<PlayerJumping>().disableExtraGravity = true;

            AudioPool.Instance.PlayJumpAudio(JumpAudio.Chew);

            rigidbody.velocity = Vector3.zero;
            rigidbody.useGravity = false;

            animator.SetTrigger("Eaten");
        }

        /// <summary>
        /// Restores the gravity that Eaten removed, then runs the normal knockout with its upward
        /// pop.
        /// </summary>
        public void Spitted()
        {
            GetComponentInChildren<PlayerJumping>().disableExtraGravity = false;
            rigidbody.useGravity = true;

            KnockOut();
        }

        /// <summary>
        /// Called by PlayerHitGround when the defeated body reaches the ground. It ends all motion
        /// by making the rigidbody kinematic.
        /// </summary>
        public void Dead()
        {
            if (frozen)
            {
                frozenSprite.SetActive(false);

                GameObject particle = Instantiate(iceShards, transform.position, Quaternion.identity, transform);

                Vector3 particleScale = particle.transform.localScale;

                // Mirrors the shards to match the sprite's facing; with flipX true a local scale x
                // of 1 becomes -1.
                particleScale.x *= (spriteRenderer.flipX ? -1 : 1);

                particle.transform.localScale = particleScale;

                AudioPool.Instance.PlayJumpAudio(JumpAudio.FreezeExplosion);
            }

            animator.SetTrigger("Defeated");

            AudioPool.Instance.PlayJumpAudio(JumpAudio.Landing);

            GetComponentInChildren<PlayerJumping>().disableScript = true;

            rigidbody.useGravity = false;
            rigidbody.velocity = Vector3.zero;
            rigidbody.isKinematic = true;
        }

        /// <summary>
        /// GetComponentInChildren searches this object and its children, so only the first
        /// component of each power-up type is removed.
        /// </summary>
        public void ForceRemovalOfPowerUps()
        {
            //Destroys the power ups without any restoration
            Mushroom mushroomPowerUp = GetComponentInChildren<Mushroom>();
            Kaioken kaiokenPowerUp = GetComponentInChildren<Kaioken>();
            Star starPowerUp = GetComponentInChildren<Star>();

            if (mushroomPowerUp != null)
            {
                mushroomPowerUp.ForceRemoval();
            }

            if (kaiokenPowerUp != null)
            {
                kaiokenPowerUp.ForceRemoval();
            }

            if (starPowerUp != null)
            {
                starPowerUp.ForceRemoval();
            }
        }

        #endregion PLAYER STATES
    }
}
