/*
 * Drives the scrolling credit lines. ResetElements puts every Level back in its start state, and
 * StartElements waits movementDelay seconds before letting each one move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Interfaces.Settings
{
    public class Credits : MonoBehaviour
    {
        #region FIELDS
        [Header("CREDIT NAMES")]
        [SerializeField] private RectTransform rectTransform; 
        [SerializeField] private Level[] elements;
        #endregion

        #region FIELDS
        [Header("TWEAKS")]
        [SerializeField] private float movementDelay = 1.5f;
        #endregion

        #region MONO_METHODS
        public void ResetElements()
        {
            // When no elements are assigned, the Level components among the children are used
            // instead. GetComponentsInChildren without arguments skips inactive ones.
            if(elements == null || elements.Length == 0) elements = GetComponentsInChildren<Level>();

            for (int i = 0; i < elements.Length; i++)
            {
                elements[i].ResetElement();
            }
        }
        public void StartElements()
        {
            StartCoroutine(DelayMovement());
        }

        private IEnumerator DelayMovement()
        {
            yield return new WaitForSeconds(movementDelay);
            for (int i = 0; i < elements.Length; i++)
            {
                elements[i].StartElements();
            }
        }
        #endregion
    }
}
