/*
 * One credit line that, once started, rises at speed units per second. It fades out in the band
 * just below topLimit, and on passing topLimit it jumps back to resetPosition's height at full
 * opacity. ResetElement stops it and returns it to the anchored position recorded in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Interfaces.Settings
{
    public class Level : MonoBehaviour
    {
        #region FIELDS
        [Header("REFERENCES")]
        public Transform topLimit;
        public Transform resetPosition;

        [Header("COMPONENTS")]
        public RectTransform rectTransform;
        public CanvasGroup canvasGroup;

        [SerializeField] private bool enableMovement;

        private Vector3 startPosition;
        private float vanishPositionY;
        private float vanishThreshold = 0.15f;

        private bool startPositionAquired;
        #endregion

        #region FIELDS
        [Header("TWEAKS")]
        [SerializeField] private float speed = 0.5f;
        #endregion

        #region MONO_METHODS
        // Start is called before the first frame update
        void Start()
        {
            startPosition = rectTransform.anchoredPosition;
            startPositionAquired = true;
            // With topLimit at y 5, fading begins at y 4.85.
            vanishPositionY = topLimit.position.y - vanishThreshold;
        }
        /// <summary>
        /// Unity's editor Reset hook fills the references, looking up objects named TOP LIMIT and
        /// RESET POSITION.
        /// </summary>
        void Reset()
        {
            rectTransform = GetComponent<RectTransform>();
            canvasGroup = GetComponent<CanvasGroup>();
            topLimit = GameObject.Find("TOP LIMIT").GetComponent<Transform>();
            resetPosition = GameObject.Find("RESET POSITION").GetComponent<Transform>();
        }
        // Update is called once per frame
        void Update()
        {
            if(enableMovement) Move();
        }
        #endregion
        #region CUSTOM_METHODS
        private void Move()
        {
            // Translate without a space argument moves along the object's own up axis.
            transform.Translate(Vector3.up * speed * Time.deltaTime);
            if (transform.position.y > vanishPositionY)
            {
                // Alpha runs from 1 at vanishPositionY to 0 at topLimit: with 4.85 and 5, a y of
                // 4.925 gives 0.5.
                canvasGroup.alpha = Mathf.InverseLerp(topLimit.position.y, vanishPositionY, transform.position.y);
            }

            if (transform.position.y > topLimit.position.y)
            {
                Vector3 position = transform.position;
                // Only y is reset, so the line keeps its horizontal position.
                position.y = resetPosition.position.y;
                transform.position = position;
                canvasGroup.alpha = 1;
            }
        }
        public void StartElements()
        {
            enableMovement = true;
        }
        public void ResetElement()
        {
            // Before Start has run, startPosition holds no recorded value, so the position is left
            // alone.
            if(startPositionAquired) rectTransform.anchoredPosition = startPosition;
            canvasGroup.alpha = 1;
            enableMovement = false;
        }
        #endregion
    } 
}
