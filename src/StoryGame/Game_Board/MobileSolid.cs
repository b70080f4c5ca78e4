/*
 * Runs a solid obstacle that glides between two limit points with an eased tween and reacts to
 * hits with a sound and a brief sprite flash. It applies no force to the body that hits it. Start
 * hides the limit objects, stores their positions and starts a coroutine that tweens one leg,
 * waits, flips direction and restarts itself. A 0.3 second flag stops repeated hits from replaying
 * the effect.
 */
using Audio;
using System.Collections;
using UnityEngine;
using Utilities.Transitions;

namespace StoryGame.Game_Board
{
    public class MobileSolid : Obstacle
    {
        [Header("MOVING")]
        [SerializeField] private Transform leftLimit;
        [SerializeField] private Transform rightLimit;
        [SerializeField] private bool startLeft = false;
        [SerializeField] private Transform movingTransform;
        /// <summary>
        /// Length of each leg in seconds. The tween and the coroutine's wait both use it, so the
        /// next leg starts once the current one has had time to finish.
        /// </summary>
        [SerializeField] private float moveTime = 3;
        [SerializeField] private iTween.EaseType easeType = iTween.EaseType.easeInOutExpo;

        private bool movingRight = true;
        private Vector3 leftPosition;
        private Vector3 rightPosition;

        [Header("SPRITES")]
        [SerializeField] private Sprite bounceSprite;
        [SerializeField] private Sprite normalSprite;
        private SpriteRenderer spriteRenderer;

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

            // These are stored as local positions and the tween moves movingTransform in local
            // space, so the limits should share its parent.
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

        IEnumerator MoveHorizontally()
        {
            Vector3 targetPosition = movingRight ? rightPosition : leftPosition;
            // The tween starts from the current position instead of a stored limit, so any
            // leftover offset carries into the next leg.
            Transition.MoveBetweenPointsLocal(movingTransform, movingTransform.localPosition, targetPosition, moveTime, 0, easeType);
            yield return new WaitForSeconds(moveTime);
            movingRight = !movingRight;
            StartCoroutine(MoveHorizontally());
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (soundEnable)
            {
                ChangeToBounceSprite();
                AudioPool.Instance.PlayStoryAudio(StoryAudio.Solid);
                // Further hits are ignored until EnableSoundDelay resets the flag 0.3 seconds
                // later, which is after the 0.2 second sprite revert.
                soundEnable = false;
                StartCoroutine(EnableSoundDelay());
            }
        }

        IEnumerator EnableSoundDelay()
        {
            yield return new WaitForSeconds(0.3f);
            soundEnable = true;
        }
    }
}
