/*
 * Moves a platform up and down between two marker transforms without end. moveup picks the first
 * direction and flips after each leg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utilities.Transitions;

namespace Jump.Platforms
{
    public class Mobile_Y : Platform
    {
        #region - Variables -
        [Header("MOVING")]
        [SerializeField] private Transform upLimit;
        [SerializeField] private Transform downLimit;
        private Vector3 upPosition, downPosition;
        [SerializeField] private float moveTime = 3f;
        [SerializeField] private bool moveup = true;
        #endregion
        #region - Methods -

        protected void Start()
        {
            upLimit.gameObject.SetActive(false);
            downLimit.gameObject.SetActive(false);
            // Copying the positions once keeps the targets fixed as world points.
            upPosition = upLimit.position;
            downPosition = downLimit.position;
            StartCoroutine(MoveVertically());
        }

        IEnumerator MoveVertically()
        {
            var targetPosition = moveup ? upPosition : downPosition;
            Transition.MoveBetweenPoints(transform, transform.position, targetPosition, moveTime, 0, easeType:iTween.EaseType.easeInOutQuad);

            // Waiting exactly moveTime lets the tween finish before the direction flips and the
            // next leg starts from where this one ended.
            yield return new WaitForSeconds(moveTime);

            moveup = !moveup;
            StartCoroutine(MoveVertically());
        }
        #endregion
    }
}
