/*
 * Makes the player bounce automatically whenever it lands on a Floor or Monster collider.
 * FixedUpdate adds extra downward acceleration, caps vertical speed and moves the state from
 * Jumping to Falling as the player starts to drop. LateUpdate turns the collider on only while
 * falling, so bounces come only from landing from above. PlayerController and the power-ups steer
 * it through the public flags and jumpStrength.
 */
using Audio;
using UnityEngine;

namespace Jump.Player
{
    public class PlayerJumping : MonoBehaviour
    {
        #region COMPONENS

        //INTERNAL REFERENCES
        private Rigidbody rigidbody;
        private Animator animator;
        private Collider collider;

        //PARTICLES
        [Header("PARTICLES")]
        [SerializeField]
        public GameObject monsterStompedParticle;
        [SerializeField]
        public Transform feetPosition;

        //STATES
        [Header("STATES")]
        [SerializeField]
        private JumpingState state;

        /// <summary>
        /// Set by Eaten; while true, collisions no longer cause a bounce.
        /// </summary>
        [SerializeField]
        public bool disableJumping;

        [SerializeField]
        public bool disableExtraGravity;

        /// <summary>
        /// Set by Stop and Dead; while true, both update loops keep gravity off and skip all other
        /// work.
        /// </summary>
        [HideInInspector]
        public bool disableScript;

        #endregion COMPONENTS

        #region VARIABLES

        [Header("JUMP")]
        [SerializeField]
        public float jumpStrength = 10f;

        //GRAVITY
        [Header("PHYSICS")]
        [SerializeField]
        private float extraGravity = 1f;

        [SerializeField]
        private float minSpeed = -10;

        /// <summary>
        /// Bounds for vertical velocity on each physics step. With the defaults, jumpStrength 10
        /// sits exactly at the cap, while a boosted jump of 10 × 2 = 20 is cut back to 10 on the
        /// next FixedUpdate.
        /// </summary>
        [SerializeField]
        private float maxSpeed = 10;

        #endregion VARIABLES

        #region MAIN METHODS

        private void Awake()
        {
            // Takes the first collider found on this object or its children; that collider is the
            // one switched on and off in LateUpdate.
            collider = GetComponentInChildren<Collider>();
            rigidbody = GetComponentInChildren<Rigidbody>();
            animator = GetComponentInChildren<Animator>();
        }

        private void FixedUpdate()
        {
            if (!disableScript)
            {
                // Eaten and Mushroom set disableExtraGravity to hold the player still.
                if (!disableExtraGravity)
                    ApplyExtraGravity();

                ClampSpeed();

                if (state == JumpingState.Jumping)
                {
                    // The state changes only once per jump, so the falling animation is triggered
                    // a single time as the peak is passed.
                    if (rigidbody.velocity.y < 0)
                    {
                        state = JumpingState.Falling;
                        animator.ResetTrigger("Jumped");
                        animator.SetTrigger("StartFalling");
                    }
                }
            }
            else
            {
                rigidbody.useGravity = false;
            }
        }

        private void LateUpdate()
        {
            if (!disableScript)
            {
                ToggleColliderWithPlayerPosition();
            }
            else
            {
                rigidbody.useGravity = false;
            }
        }

        #endregion

        #region CUSTOM METHODS
        //METODOS PERSONALIZADOS

        private void ApplyExtraGravity()
        {
            // Acceleration mode ignores mass, so the player drops at the same extra rate whatever
            // its mass.
            rigidbody.AddForce(Vector3.down * extraGravity, ForceMode.Acceleration);
        }

        private void ClampSpeed()
        {
            var vel = rigidbody.velocity;

            vel.y = Mathf.Clamp(vel.y, minSpeed, maxSpeed);

            rigidbody.velocity = vel;
        }

        public void Jump()
        {
            state = JumpingState.Jumping;

            animator.ResetTrigger("StartFalling");
            animator.SetTrigger("Jumped");

            //Sound
            if (PlayerController.Instance.giant)
            {
                AudioPool.Instance.PlayJumpAudio(JumpAudio.MushroomJump);
            }
            else
            {
                AudioPool.Instance.PlayJumpAudio(JumpAudio.Jump);
            }

            //Jump
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, jumpStrength, 0);
        }

        /// <summary>
        /// Enables the collider only while the player is falling, so it can pass through platforms on the way up.
        /// </summary>
        private void ToggleColliderWithPlayerPosition()
        {
            // A vertical velocity of exactly 0, such as the top of an arc, counts as rising and
            // leaves the collider off.
            if (rigidbody.velocity.y < 0)
            {
                collider.enabled = true;
            }
            else
            {
                collider.enabled = false;
            }
        }

        #endregion

        #region Collisions

        /// <summary>
        /// Because the collider is enabled only while falling, these contacts come from landing on
        /// top of an object. Tags other than Floor and Monster are ignored.
        /// </summary>
        private void OnCollisionEnter(Collision collision)
        {
            if (!disableJumping)
            {
                switch (collision.gameObject.tag)
                {
                    //When it's a normal floor jump
                    case "Floor":
                        Jump();
                        break;
                    case "Monster":
                        Jump();

                        //ADD PARTICLE
                        Instantiate(monsterStompedParticle, feetPosition.position, Quaternion.identity);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
