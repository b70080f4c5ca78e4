/*
 * Runs the character choice dialog. Initialize stores a callback and opens the window. Picking a
 * character records the player name, plays that character's sound and animation, and after a short
 * delay runs the callback and closes. The close button shuts the window without running the
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using Audio;
using Utilities;
using Game;

namespace Interfaces.V2
{
    public class CharacterSelection : MonoBehaviour
    {
        #region FIELDS

        [Header("UI")]
        [SerializeField] private Button closeButton;

        [SerializeField] private CanvasGroup canvasGroup;

        [Header("CHARACTER ANIMATORS")]
        [SerializeField] private Animator leoAnimator;
        [SerializeField] private Animator leonorAnimator;

        [Header("CHARACTER BUTTONS")]
        [SerializeField] private Button leoButton;
        [SerializeField] private Button leonorButton;

        /// <summary>
        /// Holds the action supplied by the latest Initialize call. It is cleared on every close,
        /// so a callback runs at most once per opening.
        /// </summary>
        private System.Action onSelected;

        #endregion

        #region METHODS

        private void Awake()
        {
            leoButton.onClick.AddListener(LeoSelected);
            leonorButton.onClick.AddListener(LeonorSelected);
            closeButton.onClick.AddListener(CloseWindow);
        }

        /// <summary>
        /// Callers must use this to open the window, because activating the object some other way
        /// leaves onSelected unset, and a selection then starts nothing.
        /// </summary>
        public void Initialize(System.Action onSelected)
        {
            this.onSelected = onSelected;

            gameObject.SetActive(true);

            // Both animators are reset to the unselected state, so a character highlighted in an
            // earlier opening does not stay highlighted.
            leoAnimator.SetTrigger("Not Selected");
            leonorAnimator.SetTrigger("Not Selected");
        }

        private void LeoSelected()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChooseLeo);
            // The canvas group is made non-interactable right away, so a second click during the
            // delay cannot start another selection. CloseWindow turns it back on.
            canvasGroup.interactable = false;

            GameManager.Instance.player = "Leo";

            leoAnimator.SetTrigger("Selected");

            StartCoroutine(StartGame());
        }

        private void LeonorSelected()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChooseLeonor);
            canvasGroup.interactable = false;

            GameManager.Instance.player = "Leonor";
            leonorAnimator.SetTrigger("Selected");

            StartCoroutine(StartGame());
        }

        private IEnumerator StartGame()
        {
            // The 1.2 second wait lets the selection sound and animation play before the game
            // starts.
            yield return new WaitForSeconds(1.2f);

            if (onSelected != null)
            {
                onSelected();
            }

            // The callback runs before the window deactivates, and CloseWindow then plays the
            // generic button sound after the character sound.
            CloseWindow();
        }

        private void CloseWindow()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);

            // Clearing onSelected here means that when the close button ends a session, any later
            // run of StartGame finds nothing to call.
            onSelected = null;

            gameObject.SetActive(false);

            canvasGroup.interactable = true;
        }
        #endregion
    }
}
