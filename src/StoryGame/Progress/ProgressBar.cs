/*
 * Shows segment progress as a slider from 0 to the segment count, with matching labels. Initialize
 * puts the slider and the current labels one behind currentSegment, so 3 of 5 shows 2.
 * MoveToNextStep then animates the slider one step forward over 0.5 s and refreshes the current
 * labels when that transition completes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace StoryGame.Progress
{
    public class ProgressBar : MonoBehaviour
    {
        [Header("SLIDER")]
        [SerializeField] private Slider sliderComponent;
        [Header("TEXTS")]
        [SerializeField] private TextMeshProUGUI[] currentTexts;
        [SerializeField] private TextMeshProUGUI[] maxTexts;

        public void Initialize(int currentSegment, int maxSegment)
        {
            sliderComponent.minValue = 0;
            sliderComponent.maxValue = maxSegment;

            // The value sits one below currentSegment, so segment 1 starts the bar empty at 0.
            sliderComponent.value = currentSegment - 1;

            UpdateCurrentTexts((currentSegment - 1).ToString());
            UpdateMaxTexts(maxSegment.ToString());
        }
        private void UpdateCurrentTexts(string segment)
        {
            foreach (TextMeshProUGUI text in currentTexts)
            {
                text.text = segment;
            }
        }
        private void UpdateMaxTexts(string segment)
        {
            foreach (TextMeshProUGUI text in maxTexts)
            {
                text.text = segment;
            }
        }

        public void MoveToNextStep()
        {
            Utilities.Transitions.Transition.SliderStep(sliderComponent, sliderComponent.value + 1, 0.5f, () => 
            UpdateCurrentTexts(sliderComponent.value.ToString()), false, iTween.EaseType.easeInExpo);
        }
    }
}
