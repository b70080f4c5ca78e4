/*
 * Fades the jump tutorial's tilt hint image in and out. It registers itself with TutorialManager
 * in Awake so other code reaches it through TutorialManager.Instance.jumpTutorial.
 */
using UnityEngine;
using Utilities.Transitions;

namespace Game.Tutorial
{
    public class JumpTutorial : MonoBehaviour
    {
        [Header("TILT")]
        [SerializeField] private CanvasGroup jumpTiltImage;
        private void Awake()
        {
            // Relies on TutorialManager.Instance already being set when this Awake runs.
            TutorialManager.Instance.jumpTutorial = this;
        }
        public void ShowJumpTilt()
        {
            jumpTiltImage.gameObject.SetActive(true);
            Transition.FadeInCanvasGroup(jumpTiltImage, 0.4f, true);
        }

        public void HideJumpTilt()
        {
            // The image is deactivated only in the fade-out callback, so it stays visible until
            // the fade ends.
            Transition.FadeOutCanvasGroup(jumpTiltImage, 0.4f, true, () =>
            {
                jumpTiltImage.gameObject.SetActive(false);
            });
        }
    }
}
