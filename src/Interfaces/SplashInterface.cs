/*
 * Plays the opening splash as one timed coroutine started in Awake. After an initial delay it
 * plays the first group's sounds and GIFs and fades its logos in and out, then does the same for
 * the second group. It then fades the background out while showing the title interface, starts
 * that interface one fade later and deactivates itself. Every timing comes from the inspector
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OldMoatGames;

namespace Interfaces
{
    public class SplashInterface : MonoBehaviour
    {
        #region FIELDS
        [Header("SECTIONS")]
        [SerializeField] private CanvasGroup background;
        [SerializeField] private CanvasGroup firstLogos;
        [SerializeField] private CanvasGroup secondLogos;

        [Header("TWEAKS")]
        [SerializeField] private float delayAppearance;
        [SerializeField] private float fadeDuration;
        [SerializeField] private float firstLogosDuration;
        [SerializeField] private float secondLogosDuration;

        [Header("AUDIOS")]
        [SerializeField] private AudioClip[] firstAudios;
        [SerializeField] private AudioClip[] secondAudios;

        [Header("GIFS")]
        [SerializeField] private AnimatedGifPlayer[] firstGifs;
        [SerializeField] private AnimatedGifPlayer[] secondGifs;

        [Header("LINKED INTERFACES")]
        [SerializeField] private TitleInterface titleInterface;
        #endregion

        private void Awake()
        {
            background.gameObject.SetActive(true);
            StartCoroutine(LogosAppearance());
        }

        /// <summary>
        /// Example with delay 1, fade 0.5 and both logo durations 2: the first logos appear at 1 s
        /// and fade out at 3 s. The second logos appear at 3.5 s and fade out at 5.5 s. The
        /// background fades and the title appears at 6 s, and StartInterface runs at 6.5 s.
        /// </summary>
        private IEnumerator LogosAppearance()
        {
            yield return new WaitForSeconds(delayAppearance);
            foreach (var audio in firstAudios)
            {
                AudioManager.ReproduceSound(audio);
            }
            foreach (var gif in firstGifs)
            {
                gif.Play();
            }
            Utilities.Transitions.Transition.FadeInCanvasGroup(firstLogos, fadeDuration);
            // The hold is counted from the start of the fade-in, so it includes fadeDuration.
            yield return new WaitForSeconds(firstLogosDuration);
            Utilities.Transitions.Transition.FadeOutCanvasGroup(firstLogos, fadeDuration);
            yield return new WaitForSeconds(fadeDuration);
            foreach (var audio in secondAudios)
            {
                AudioManager.ReproduceSound(audio);
            }
            foreach (var gif in secondGifs)
            {
                gif.Play();
            }
            Utilities.Transitions.Transition.FadeInCanvasGroup(secondLogos, fadeDuration);
            yield return new WaitForSeconds(secondLogosDuration);
            Utilities.Transitions.Transition.FadeOutCanvasGroup(secondLogos, fadeDuration);
            yield return new WaitForSeconds(fadeDuration);
            Utilities.Transitions.Transition.FadeOutCanvasGroup(background, fadeDuration);

            // The title is shown while the background is still fading, and StartInterface waits
            // one more fade.
            titleInterface.Appear();
            yield return new WaitForSeconds(fadeDuration);
            titleInterface.StartInterface();
            gameObject.SetActive(false);
        }
    } 
}
