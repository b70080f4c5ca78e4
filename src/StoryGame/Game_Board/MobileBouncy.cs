/*
 * Runs a bouncy obstacle that slides left and right between two limit points and pushes away any
 * rigidbody that hits it. Start reads the limit positions, hides the limit objects and starts a
 * coroutine that moves the platform once per physics tick. At the end of each leg the coroutine
 * flips direction and restarts itself. On a hit, the obstacle pushes the other body, plays a sound
 * and flashes a bounce sprite, then ignores hits for 0.3 seconds.
 */
using Audio;
using System.Collections;
using UnityEngine;

namespace StoryGame.Game_Board
{
    public class MobileBouncy : Obstacle
    {
        [Header("MOVING")]
        [SerializeField] private Transform leftLimit;
        [SerializeField] private Transform rightLimit;
        [SerializeField] private bool startLeft = false;
        [SerializeField] private Transform movingTransform;

        /// <summary>
        /// Distance moved per physics tick, in the local space of movingTransform's parent, so the
        /// speed depends on the fixed timestep.
        /// </summary>
        [SerializeField] private float movementFactor = 0.1f;

        private bool movingRight = true;
        private Vector3 leftPosition;
        private Vector3 rightPosition;

        [Header("SPRITES")]
        [SerializeField] private Sprite bounceSprite;
        [SerializeField] private Sprite normalSprite;
        private SpriteRenderer spriteRenderer;
        
        [Header("TWEAKS")]
        [SerializeField] private float collisionImpulse = 2;
        /// <summary>
        /// While false, collisions are ignored completely, including the push, not just the sound.
        /// </summary>
        private bool soundEnable = true;

        private void Awake()
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }

        protected void Start()
        {
            if (startLeft)
            {
                movingRight = false;
            }

            leftLimit.gameObject.SetActive(false);
            rightLimit.gameObject.SetActive(false);
            // These local positions are compared directly with movingTransform.localPosition, so
            // the limits need the same parent space as the moving part.
            leftPosition = leftLimit.localPosition;
            rightPosition = rightLimit.localPosition;

            StartCoroutine(MoveHorizontally());
        }

        private void ChangeToBounceSprite()
        {
            spriteRenderer.sprite = bounceSprite;
            StartCoroutine(ReturnToNormalSprite());
        }

        IEnumerator ReturnToNormalSprite()
        {
            yield return new WaitForSeconds(0.2f);
            spriteRenderer.sprite = normalSprite;
        }

        /// <summary>
        /// Only x is checked and the overshoot is not clamped. With movementFactor 0.1 on a leg
        /// from x 0 to x 1, the loop stops at the first step that takes x above 1, so the platform
        /// turns slightly past the limit.
        /// </summary>
        IEnumerator MoveHorizontally()
        {
            Vector3 targetPosition = movingRight ? rightPosition : leftPosition;

            bool movementCompleted = false;
            while (!movementCompleted)
            {
                movingTransform.localPosition += movingRight ? Vector3.right * movementFactor : Vector3.left * movementFactor;
                yield return new WaitForFixedUpdate();
                if (movingRight)
                {
                    if (movingTransform.localPosition.x > targetPosition.x)
                    {
                        movementCompleted = true;
                        continue;
                    }
                }
                if (!movingRight)
                {
                    if (movingTransform.localPosition.x < targetPosition.x)
                    {
                        movementCompleted = true;
                    }
                }
            }
            movingRight = !movingRight;
            // Each leg starts a fresh coroutine, so the motion repeats until the object is
            // disabled or destroyed.
            StartCoroutine(MoveHorizontally());
        }
        private void OnCollisionEnter(Collision collision)
        {
            if (soundEnable)
            {
                // The push reuses only the direction of the contact impulse, so its strength is
                // always collisionImpulse, however hard the hit was.
                Vector3 forceDir = collision.impulse.normalized;
                collision.rigidbody.AddForce(forceDir * collisionImpulse, ForceMode.Impulse);
                AudioPool.Instance.PlayStoryAudio(StoryAudio.Bouncy);
                ChangeToBounceSprite();
                soundEnable = false;
                StartCoroutine(EnableSoundDelay());
            }
        }

        /// <summary>
        /// The 0.3 second lockout is longer than the 0.2 second sprite flash, so the sprite is back
        /// to normal before another hit can count.
        /// </summary>
        IEnumerator EnableSoundDelay()
        {
            yield return new WaitForSeconds(0.3f);
            soundEnable = true;
        }
    }
}
