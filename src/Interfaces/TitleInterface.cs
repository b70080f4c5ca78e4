/*
 * Runs the title screen, with a one-time mini-tutorial and the animated page turns that lead away
 * from it. A saved MiniTutorial flag picks the path. While the flag is unset, Appear staggers in
 * the crystals and StartInterface starts the hand. HidePlayground sets the flag, so later visits
 * go straight to the play button. NextPage and PreviousPage lock input and trigger a page
 * animation. ActivateEventSystem unlocks input, runs the pending callback and hides the interface
 * once the page has turned past 45 degrees.
 */
using System.Collections;
using System;
using UnityEngine;
using App;
using Utilities.Transitions;
using Interfaces.Title;
using Interfaces.V2;
using StoryGame.Collectibles;

namespace Interfaces
{
    public class TitleInterface : MonoBehaviour
    {
        [Header("PARTS")]
        [SerializeField] private Transform mainContainer = null;
        [SerializeField] private GameObject playground = null;
        [SerializeField] private GameObject playButton = null;
        [SerializeField] private HandController hand = null;
        [SerializeField] private CanvasGroup bottomBar = null;

        [Header("MINI-TUTORIAL")]
        [SerializeField] private Monster monster = null;
        [SerializeField] public CanvasGroup tilt = null;
        [SerializeField] private Crystal[] crystals = null;

        private Animator animator;
        private Action onAnimationEnd;

        void Awake()
        {
            animator = GetComponentInChildren<Animator>();
            // The monster and hand receive their links to each other and to this interface here,
            // and HandController has no other way to get titleInterface.
            monster.hand = hand;
            monster.titleInterface = this;
            hand.titleInterface = this;
        }

        public void Appear()
        {
            gameObject.SetActive(true);

            //Revisa si ya pasó el mini-tutorial
            if (PlayerPrefsX.GetBool("MiniTutorial", false))
            {
                // If the tutorial is already done, the playground is hidden at once, with no fade,
                // and the bottom bar is shown.
                HidePlayground(true);
            } else
            {
                StartCoroutine(AppearCrystals());
            }
        }

        /// <summary>
        /// Hides the bottom bar at once. With three crystals, the crystals then appear at 1.2, 1.3
        /// and 1.4 seconds after the call.
        /// </summary>
        private IEnumerator AppearCrystals()
        {
            Transition.FadeOutCanvasGroup(bottomBar, 0f, true);
            yield return new WaitForSeconds(1.2f);
            for (int i = 0; i < crystals.Length; i++)
            {
                crystals[i].AppearCrystal();
                yield return new WaitForSeconds(0.1f);
            }
        }

        /// <summary>
        /// Inicia el mini-tutorial
        /// </summary>
        public void StartInterface()
        {
            //Inicia la música
            Audio.AudioPool.Instance.PlayMusic(Audio.Music.BrinCuentos);
            //Solo juega el tutorial la primera vez
            if (!PlayerPrefsX.GetBool("MiniTutorial", false))
            {
                //Muestra la caja interactiva
                hand.StartPositioningWords();
            }
        }

        /// <summary>
        /// Se encarga de ocultar la interfaz interactiva del tutorial y mostrar el ingreso a la exploración.
        /// </summary>
        /// <param name="instant">Transición de aparición</param>
        public void HidePlayground(bool instant = false)
        {
            // The flag is saved first, so every later Appear and StartInterface skips the
            // tutorial.
            PlayerPrefsX.SetBool("MiniTutorial", true);
            playground.SetActive(false);
            playButton.SetActive(true);

            // Appear passes true on return visits. Otherwise the tilt prompt and the bottom bar
            // cross-fade over 0.4 seconds.
            if (instant)
            {
                tilt.gameObject.SetActive(false);
                Transition.FadeInCanvasGroup(bottomBar, 0f);
            }
            else
            {
                Transition.FadeOutCanvasGroup(tilt, 0.4f);
                Transition.FadeInCanvasGroup(bottomBar, 0.4f);
            }
        }

        public void NextPage(Action onAnimationEnd = null)
        {
            // The object is activated first so the child animator can play the turn. Input stays
            // disabled until ActivateEventSystem runs. A second call before then replaces the
            // stored callback, so only the latest callback runs.
            gameObject.SetActive(true);
            this.onAnimationEnd = onAnimationEnd;
            AppManager.Instance.eventSystem.enabled = false;
            animator.SetTrigger("Next");
        }

        public void PreviousPage(Action onAnimationEnd = null)
        {
            gameObject.SetActive(true);
            this.onAnimationEnd = onAnimationEnd;
            AppManager.Instance.eventSystem.enabled = false;
            animator.SetTrigger("Previous");
        }

        public void ActivateEventSystem()
        {
            // Undoes the input lock set by NextPage or PreviousPage.
            AppManager.Instance.eventSystem.enabled = true;

            //Pasar una página y terminar de realizar una acción
            if (onAnimationEnd != null)
            {
                onAnimationEnd();
                // The callback is cleared after it runs, so a later call without a new callback
                // cannot repeat it.
                onAnimationEnd = null;
            }

            //Después de pasar a la derecha ocultarlo
            if (mainContainer.eulerAngles.y > 45f)
            {
                // eulerAngles.y is read in the range 0 to 360. Any turn beyond 45 degrees, for
                // example 180, hides the interface after the page animation.
                gameObject.SetActive(false);
            }
        }
    }
}
