/*
 * Moves the player sideways from device tilt and keeps it between two horizontal limits. Move
 * applies a dead zone, a cap, and one of two gains to the accelerometer x value, then translates
 * the transform and flips the sprite to face the direction of travel. The limit x values are read
 * once in Awake. ClampPosition runs on every physics step even while movement is disabled.
 */
using UnityEngine;

namespace Jump.Player
{
    public class PlayerMoving : MonoBehaviour
    {
        //COMPONENTS

        //POSITION LIMITS
        [Header("LIMITS")]
        [SerializeField]
        private Transform leftLimit;

        [SerializeField]
        private Transform rightLimit;

        private Rigidbody rigidbody;
        private SpriteRenderer spriteRenderer;

        [HideInInspector]
        public bool disableMovement;

        private float leftLimitX;
        private float rightLimitX;

        #region VARIABLES

        //MOVEMENT VALUE
        [Header("MOVING")]
        [SerializeField]
        private float moveStrengthTilt = 23;

        [SerializeField]
        private float moveStrengthKeys = 16;

        [SerializeField]
        private float precisionStrength = 17;

        //GATE SCREEN VALUES
        [Header("GENERAL")]
        [SerializeField]
        private float clamping = 0.5f;

        [SerializeField]
        private float threshold = 0.01f;

        [SerializeField]
        private float precisionThreshold = 0.2f;

        #endregion

        #region MAIN METHODS

        private void Awake()
        {
            //Get components from the object
            rigidbody = GetComponent<Rigidbody>();
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();

            //Get limits
            leftLimitX = leftLimit.position.x;
            rightLimitX = rightLimit.position.x;

            //Disable limits
            leftLimit.gameObject.SetActive(false);
            rightLimit.gameObject.SetActive(false);
        }

        private void FixedUpdate()
        {
            if (!disableMovement)
            {
                Move();
            }

            // Runs even when movement is disabled, so the player is still held inside the limits.
            ClampPosition();
        }

        #endregion

        #region CUSTOM METHODS

        private void Move()
        {
            float move = Input.acceleration.x;

            // A tilt under threshold counts as none; above it the magnitude is capped at clamping
            // with its sign kept.
            move = Mathf.Abs(move) < threshold ? 0 : Mathf.Clamp(Mathf.Abs(move), threshold, clamping) * Mathf.Sign(move);

            // Gentle tilts get their own gain. For example, a tilt of 0.1 gives 0.1 × 17 = 1.7
            // units per second, 0.4 gives 0.4 × 23 = 9.2, and 0.9 is capped at 0.5 so it gives
            // 11.5.
            if (Mathf.Abs(move) < precisionThreshold)
            {
                move *= precisionStrength;
            }
            else
            {
                move *= moveStrengthTilt;
            }

            //Move player
            transform.Translate(Vector3.right * move * Time.deltaTime, Space.World);

            //If we're moving to the left 
            if (move < 0)
            {
                //Flip character
                spriteRenderer.flipX = true;
            }
            else if (move > 0)
            {
                //Regular rotation
                spriteRenderer.flipX = false;
            }
        }

        private void ClampPosition()
        {
            //Clamp movement on the horizontal axis
            if (transform.position.x < leftLimitX)
            {
                transform.position = new Vector3(leftLimitX, transform.position.y, transform.position.z);
            }
            else if (transform.position.x > rightLimitX)
            {
                transform.position = new Vector3(rightLimitX, transform.position.y, transform.position.z);
            }
        }

        #endregion
    }
}
