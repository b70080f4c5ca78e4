/*
 * Moves a monster back and forth between two marker transforms and flips its X scale to face the
 * current direction. A coroutine tweens toward one end, waits moveTime, reverses and then restarts
 * itself. StopMovement halts both the coroutine and the tween, and RestartMovement resumes toward
 * the same target.
 */
using UnityEngine;
using System.Collections;
using Utilities.Transitions;

namespace Jump.Monsters
{
    public class MobileX : Monster
    {
        //Referentes to place the monster between limits. The transform position for x position and the y for the height.
        [Header("MOVING")]
        [SerializeField] private Transform leftLimit;
        [SerializeField] private Transform rightLimit;
        [SerializeField] private bool movingRight = false;
        private Vector3 leftPosition;
        private Vector3 rightPosition;
        private Vector3 targetPosition;
        [SerializeField] private float startScaleX;

        private Coroutine moveHorizontally = null;
        [SerializeField] private float moveTime = 3.0f;

        protected void Start()
        {
            leftLimit.gameObject.SetActive(false);
            rightLimit.gameObject.SetActive(false);

            // Positions are cached once and the markers are hidden, so the path stays fixed in
            // world space even if the markers move later.
            leftPosition = leftLimit.position;
            rightPosition = rightLimit.position;

            startScaleX = transform.localScale.x;
            // The first leg faces its way as the later legs do.
            transform.localScale = new Vector3(movingRight ? startScaleX : -startScaleX, transform.localScale.y, transform.localScale.z);

            moveHorizontally = StartCoroutine(MoveHorizontally());
        }

        private IEnumerator MoveHorizontally(bool sameDirection = false)
        {
            // On resuming after a stop, targetPosition is kept, so the interrupted leg continues
            // from the current position instead of picking a new end. The coroutine still waits a
            // full moveTime before the direction flips.
            if (!sameDirection)
            {
                targetPosition = movingRight ? rightPosition : leftPosition;
            }

            Transition.MoveBetweenPoints(transform, transform.position, targetPosition, moveTime, 0, iTween.EaseType.linear);

            yield return new WaitForSeconds(moveTime);

            movingRight = !movingRight;
            transform.localScale = new Vector3(movingRight ? startScaleX : -startScaleX, 
                                               transform.localScale.y, 
                                               transform.localScale.z);

            moveHorizontally = StartCoroutine(MoveHorizontally());
        }
        
        protected override void StopMovement()
        {
            StopCoroutine(moveHorizontally);
            iTween.Stop(gameObject);
        }

        protected override void RestartMovement()
        {
            moveHorizontally = StartCoroutine(MoveHorizontally(true));
        }
    }
}
