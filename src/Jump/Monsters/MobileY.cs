/*
 * Moves a monster up and down between two hidden marker positions with an ease-in-out tween. Each
 * pass of the coroutine heads for the end chosen by moveup, waits moveTime, toggles moveup and
 * then starts a fresh coroutine. StopMovement stops that coroutine and the object's iTween.
 */
using UnityEngine;
using System.Collections;
using Utilities.Transitions;

namespace Jump.Monsters
{
    public class MobileY : Monster
    {
        //Referentes to place the monster between limits. The transform position for x position and the y for the height.
        [Header("MOVING")]
        [SerializeField] private Transform upLimit;
        [SerializeField] private Transform downLimit;
        private Vector3 upPosition;
        private Vector3 downPosition;
        private Coroutine moveVertically;
        [SerializeField] private float moveTime = 3.0f;
        [SerializeField] private bool moveup = true;

        protected void Start()
        {
            upLimit.gameObject.SetActive(false);
            downLimit.gameObject.SetActive(false);

            upPosition = upLimit.position;
            downPosition = downLimit.position;

            moveVertically = StartCoroutine(MoveVertically());
        }

        private IEnumerator MoveVertically()
        {
            // With moveup true, as by default, the legs go up, down, up and so on, each taking
            // moveTime seconds (3 by default).
            var targetPosition = moveup ? upPosition : downPosition;
            Transition.MoveBetweenPoints(transform, transform.position, targetPosition, moveTime, 0, iTween.EaseType.easeInOutQuad);
            yield return new WaitForSeconds(moveTime);

            moveup = !moveup;
            moveVertically = StartCoroutine(MoveVertically());
        }

        protected override void StopMovement()
        {
            StopCoroutine(moveVertically);
            iTween.Stop(gameObject);
        }
    }
}
