/*
 * Story tutorial hints: it shows the helper hand, and once the hand is hidden it fades in the
 * story tilt image. It registers with TutorialManager in Awake, as JumpTutorial does.
 * HideStoryTilt fades the image out and deactivates it in the fade callback.
 */
using UnityEngine;
using Utilities.Transitions;

namespace Game.Tutorial
{
    public class StoryTutorial : MonoBehaviour
    {
        [Header("TILT")]
        [SerializeField] private CanvasGroup storyTiltImage;

        [Header("HELP HAND")]
        [SerializeField] private HelpHand helpHand;

        private void Awake()
        {
            TutorialManager.Instance.storyTutorial = this;
        }

        public void ShowHandHelper()
        {
            helpHand.StartAnimation();
        }

        /// <summary>
        /// Hiding the hand always chains straight into the tilt hint, so callers need only this one
        /// call.
        /// </summary>
        public void HideHandHelper()
        {
            helpHand.EndAnimation();
            ShowStoryTilt();
        }

        public void ShowStoryTilt()
        {
            // The object is activated first so the CanvasGroup is drawn while its alpha animates
            // up.
            storyTiltImage.gameObject.SetActive(true);
            Transition.FadeInCanvasGroup(storyTiltImage, 0.4f, true);
        }

        public void HideStoryTilt()
        {
            Transition.FadeOutCanvasGroup(storyTiltImage, 0.4f, true, () =>
            {
                storyTiltImage.gameObject.SetActive(false);
            });
        }
    }
}
