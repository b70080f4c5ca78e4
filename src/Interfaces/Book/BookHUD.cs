/*
 * Overlay controls for the 3D book reader. Its previous, next and close buttons drive the linked
 * BookInterface, which passes AppearHUD as the callback of its move into view so the canvas group
 * fades in. Hiding the overlay, either at once or through a fade, deactivates the book's camera,
 * its environment and this object. It then makes the main interface interactable again, which the
 * story pop-up turned off before opening the book.
 */
using UnityEngine;
using Utilities.Transitions;
using UnityEngine.UI;
using App;

namespace Interfaces.Book
{
    public class BookHUD : MonoBehaviour
    {
        #region FIELDS
        [Header("BOOK")]
        [SerializeField] private BookInterface book;

        [Header("COMPONENTS")]
        [SerializeField] public CanvasGroup canvasGroup;

        [Header("BUTTONS")]
        [SerializeField] public Button previousButton;
        [SerializeField] public Button nextButton;
        [SerializeField] private Button closeButton;
        #endregion

        #region FIELDS
        [Header("TWEAKS")]
        [SerializeField] private float transitionTime = 0.4f;
        #endregion

        #region VIRTUAL_METHODS
        private void Awake()
        {
            previousButton.onClick.AddListener(book.LoadPreviousPage);
            nextButton.onClick.AddListener(book.LoadNextPage);
            // A lambda is needed because Dissapear takes an optional parameter, so its method
            // group does not match the parameterless click delegate; this call uses the animated
            // path.
            closeButton.onClick.AddListener(() => { book.Dissapear(); });
        }
        #endregion

        #region CUSTOM_METHODS
        public void AppearHUD()
        {
            Transition.FadeInCanvasGroup(canvasGroup, transitionTime);
        }
        public void DisppearHUD(bool instantly = false)
        {
            // Instant mode is how BookInterface.Start begins hidden. Both branches end in the same
            // deactivation steps and restore the main interface.
            if (instantly)
            {
                canvasGroup.alpha = 0;
                book.camera.gameObject.SetActive(false);
                book.bookEnvironment.gameObject.SetActive(false);
                gameObject.SetActive(false);
                AppManager.Instance.mainInterface.interactable = true;
            }
            else
            {
                // The deactivation steps are handed to the fade as its callback instead of running
                // here, so nothing is switched off at the moment the fade is set going.
                Transition.FadeOutCanvasGroup(canvasGroup, transitionTime, true, () =>
                {
                    book.camera.gameObject.SetActive(false);
                    book.bookEnvironment.gameObject.SetActive(false);
                    gameObject.SetActive(false);
                    AppManager.Instance.mainInterface.interactable = true;
                });
            }
        }
        #endregion
    }
}
