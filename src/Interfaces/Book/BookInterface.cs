/*
 * Shows one story as a book read page by page. LoadBoard stores the story, resets to the first
 * page, sets which arrow buttons show, slides the book environment from its hidden point to its
 * shown point, then loads the background and page. The HUD's arrows call LoadPreviousPage and
 * LoadNextPage, which move currentPage within the story's segments and reload the board. Dissapear
 * moves the book back to its hidden point and hands off to BookHUD, which switches off the camera,
 * environment and HUD.
 */
using UnityEngine;
using StoryGame.Data;
using StoryGame.Management;
using Utilities.Transitions;

namespace Interfaces.Book
{
    public class BookInterface : MonoBehaviour
    {
        #region FIELDS
        [Header("STORY")]
        [Utilities.Inspector.ReadOnly]
        [SerializeField] private Story story;
        [Utilities.Inspector.ReadOnly]
        [SerializeField] private int currentPage;

        [Header("BOOK")]
        [SerializeField] private BookBoard board;
        [SerializeField] private BookBackground background;

        [Header("REFERENCES")]
        [SerializeField] public new Camera camera;
        [SerializeField] public Transform bookEnvironment;
        [SerializeField] private Transform showPosition;
        [SerializeField] private Transform hidePosition;

        [Header("INTERFACE")]
        [SerializeField] private BookHUD bookHUD;
        #endregion

        #region VIRTUAL_METHODS
        #region TWEAKS
        [Header("TWEAKS")]
        [SerializeField] private float transitionTime = 0.4f;
        #endregion
        #endregion

        #region VIRTUAL_METHODS

        void Start()
        {
            // Starts hidden at once. Through BookHUD this also deactivates the camera, environment
            // and HUD and leaves the main interface interactable.
            Dissapear(true);
            bookEnvironment.position = hidePosition.position;
        }
        #endregion

        #region CUSTOM_METHODS
        public void LoadBoard(Story story)
        {
            print("LOADING BOOK: " + story.name);
            this.story = story;
            currentPage = 0;
            // The arrows are set before Appear activates the HUD, so the HUD opens with them
            // already matching page 0.
            SelectButtons();
            Appear();
            background.SetBackground(story.background);
            board.LoadPage(story, currentPage);
        }
        /// <summary>
        /// Hides the previous arrow on the first page and the next arrow on the last page. With 3
        /// segments, page 0 shows only next, page 1 shows both and page 2 shows only previous. A
        /// one-segment story shows neither arrow.
        /// </summary>
        private void SelectButtons()
        {
            if (currentPage == 0)
            {
                bookHUD.previousButton.gameObject.SetActive(false);
            }
            else
            {
                bookHUD.previousButton.gameObject.SetActive(true);
            }
            if (currentPage == story.segments.Count - 1)
            {
                bookHUD.nextButton.gameObject.SetActive(false);
            }
            else
            {
                bookHUD.nextButton.gameObject.SetActive(true);
            }
        }
        public void LoadPreviousPage()
        {
            // At page 0 the check fails, so the page stays put and only a message is logged.
            if (currentPage - 1 >= 0)
            {
                currentPage--;
                SelectButtons();
                board.LoadPage(story, currentPage);
            }
            else
            {
                Debug.Log("First segment");
            }
        }
        public void LoadNextPage()
        {
            // With 3 segments, page 2 fails 3 < 3 and stays put.
            if (currentPage + 1 < story.segments.Count)
            {
                currentPage++;
                SelectButtons();
                board.LoadPage(story, currentPage);
            }
            else
            {
                Debug.Log("Last segment");
            }
        }

        public void Appear()
        {
            Vector3 targetPosition = showPosition.position;
            // The move starts from the hidden point, not the current position, with no delay and
            // an ease-in-out curve. AppearHUD is passed as its callback.
            Transition.MoveBetweenPoints(bookEnvironment, hidePosition.position, targetPosition, transitionTime,
                0, iTween.EaseType.easeInOutQuad, bookHUD.AppearHUD);
            // The camera, environment and HUD are activated in the same frame the move is started.
            camera.gameObject.SetActive(true);
            bookEnvironment.gameObject.SetActive(true);
            bookHUD.gameObject.SetActive(true);
        }
        public void Dissapear(bool instantly = false)
        {
            Vector3 targetPosition = hidePosition.position;
            if (instantly)
            {
                bookEnvironment.position = targetPosition;
            }
            else
            {
                // The move starts from the current position, so a book still moving in turns back
                // from wherever it is.
                Transition.MoveBetweenPoints(bookEnvironment, bookEnvironment.position, targetPosition, transitionTime);
            }
            bookHUD.DisppearHUD(instantly);
        }
        #endregion
    }
}
