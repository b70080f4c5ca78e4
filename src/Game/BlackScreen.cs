/*
 * Shows and hides a full-screen black overlay through static calls. The overlay fades a
 * CanvasGroup and uses an on flag, so repeated Appear or Disappear calls are ignored.
 */
using UnityEngine;

using Utilities.Inspector;
using Utilities.Transitions;

namespace Game{
    public class BlackScreen : MonoBehaviour
    {
        private static BlackScreen instance;

        private CanvasGroup canvasGroup;

        bool on = false;

        void Awake()
        {
            instance = this;
            // Awake deactivates the overlay right away, so it starts hidden until Appear runs.
            canvasGroup = GetComponent<CanvasGroup>();
            gameObject.SetActive(false);
        }


        public static void Appear(float transitionTime = 0.4f)
        {
            if (!instance.on)
            {
                instance.on = true;
                // The object must be active before the fade, because Awake left it inactive.
                instance.gameObject.SetActive(true);

                Transition.FadeInCanvasGroup(instance.canvasGroup, transitionTime, true);
            }
        }

        public static void Disappear(float transitionTime = 0.4f)
        {
            if (instance.on)
            {
                instance.on = false;
                // The object is deactivated only in the fade-out callback, after the 0.4 s default
                // fade has run.
                Transition.FadeOutCanvasGroup(instance.canvasGroup, transitionTime, true, delegate { instance.gameObject.SetActive(false); });
            }
        }
    }
}
