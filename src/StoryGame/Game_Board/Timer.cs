/*
 * Shows a countdown on one or more text meshes. StartTimer resets the count and reveals the
 * container, then a chain of coroutines shows each number for one second with a grow-in scale and
 * ends with a closing message. ResetTimer stops the chain and hides the container again.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using Utilities.Transitions;

namespace StoryGame.Game_Board
{
    public class Timer : MonoBehaviour
    {

        [Header("ELEMENTS")]
        [SerializeField]
        private Transform textContainer;
        [SerializeField]
        private TextMeshPro[] texts;

        [Header("STATES")]
        [Utilities.Inspector.ReadOnly]
        [SerializeField]
        private int currentTime;

        [Header("TWEAKS")]
        [SerializeField]
        private int startTime = 5;
        [SerializeField]
        private float startSize = 0.5f;
        [SerializeField]
        private float finalSize = 1;
        [SerializeField]
        private float transitionTime = 0.3f;

        void Awake()
        {
            textContainer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Resets the count each call; calling again while a countdown runs, with no ResetTimer
        /// between, starts a second coroutine chain alongside the first.
        /// </summary>
        public void StartTimer()
        {
            currentTime = startTime;
            SetTexts(string.Empty);
            textContainer.gameObject.SetActive(true);
            StartCoroutine(ShowNextNumber());
        }
        public void ResetTimer()
        {
            // The countdown runs here, not on the hidden texts, so it is stopped too.
            StopAllCoroutines();
            textContainer.gameObject.SetActive(false);
        }
        private void SetTexts(string number = "")
        {
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].text = number;
            }
        }
        /// <summary>
        /// Each call shows one value and then starts the next call after a second, rather than
        /// looping. With startTime 5, it shows 5, 4, 3, 2 and 1 at one-second steps, then the
        /// closing message about five seconds after the start.
        /// </summary>
        IEnumerator ShowNextNumber()
        {
            if (currentTime > 0)
            {
                SetTexts(currentTime.ToString());
                // Scale is snapped back to startSize first, so every value grows from the same
                // size to finalSize over transitionTime.
                textContainer.localScale = Vector3.one * startSize;
                Transition.Scale(textContainer, Vector3.one * finalSize, transitionTime, true, iTween.EaseType.easeInOutQuad);

                currentTime--;
                yield return new WaitForSeconds(1);
                StartCoroutine(ShowNextNumber());
            }
            else
            {
                SetTexts("¡SALTA!");
                textContainer.localScale = Vector3.one * startSize;
                Transition.Scale(textContainer, Vector3.one * finalSize, transitionTime, true, iTween.EaseType.easeInOutQuad);
            }

            yield return null;
        }
    }
}
