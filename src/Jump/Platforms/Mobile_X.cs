/*
 * Moves a platform back and forth between two marker transforms without end. Each coroutine run
 * tweens one leg, then flips the direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utilities.Transitions;

namespace Jump.Platforms
{
    public class Mobile_X : Platform
    {
        #region - Variables -
        [Header("MOVING")]
        [SerializeField] private Transform leftLimit;
        [SerializeField] private Transform rightLimit;
        private Vector3 leftPosition, rightPosition;
        [SerializeField] private float moveTime = 3f;
        [SerializeField] private bool movingRight = true;
        #endregion
        #region - Methods -
        protected void Start()
        {
            leftLimit.gameObject.SetActive(false);
            rightLimit.gameObject.SetActive(false);
            // Marker positions are copied once after hiding the markers, so the targets stay fixed
            // as world points even if the markers later move.
            leftPosition = leftLimit.position;
            rightPosition = rightLimit.position;
            StartCoroutine(MoveHorizontally());
        }

        IEnumerator MoveHorizontally()
        {
            var targetPosition = movingRight ? rightPosition : leftPosition;
            // Each leg starts from the current position and lasts moveTime, matching the wait
            // below so the next leg begins when this one ends.
            Transition.MoveBetweenPoints(transform, transform.position, targetPosition, moveTime, 0, easeType: iTween.EaseType.easeInOutQuad);

            yield return new WaitForSeconds(moveTime);

            movingRight = !movingRight;
            StartCoroutine(MoveHorizontally());
        }
        #endregion
    }
}
