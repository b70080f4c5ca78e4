/*
 * Shows one page of a comic: a page counter, an image and text, plus buttons that go back to the
 * comic, step to the previous or next page, or jump to the next story. Initialize fills the view
 * and binds each button to a handler that calls back into the given Comic. Each handler passes
 * either this page or DestroyComicPage, so the comic or the next story can remove this page once
 * its own Show transition ends.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Interfaces.V2
{
    public class ComicPage : Page
    {
        [Header("UI")]
        [SerializeField] private Text pageNumber;
        [SerializeField] private Image comicImage;
        [SerializeField] private Text comicText;

        [Header("BUTTONS")]
        [SerializeField] private Button returnToBookButton;

        [Header("FLOW BUTTONS")]
        [SerializeField] private Button previousSegmentButton;
        [SerializeField] private Button nextSegmentButton;
        [SerializeField] private Button nextBookButton;


        /// <summary>
        /// Listeners are added, not replaced, so calling this again on the same page stacks a
        /// second handler on each button.
        /// </summary>
        public void Initialize(Comic comic, int comicPage, int maxComicPages, Sprite sprite, string text)
        {
            InitializeInterface(comicPage, maxComicPages, sprite, text);

            returnToBookButton.onClick.AddListener(() => ReturnButton(comic));
            previousSegmentButton.onClick.AddListener(() => PreviousSegmentButton(comic));
            nextSegmentButton.onClick.AddListener(() => NextSegmentButton(comic));
            nextBookButton.onClick.AddListener(() => NextBookButton(comic));

            // For maxComicPages 5: page 0 hides previous and shows next, pages 1 to 3 show both,
            // and page 4 hides next and enables the next-book button below.
            previousSegmentButton.gameObject.SetActive(comicPage > 0);
            nextSegmentButton.gameObject.SetActive(comicPage < maxComicPages - 1);

            // The next-book button is only ever switched on here, so on earlier pages it keeps
            // whatever active state the scene gave it.
            if (comicPage == maxComicPages - 1)
            {
                nextBookButton.gameObject.SetActive(true);
            }
        }
        void InitializeInterface(int comicPage, int maxComicPages, Sprite sprite, string text)
        {
            // The zero-based index is shown one-based, so index 2 of 5 reads "3 / 5".
            pageNumber.text = (comicPage + 1) + " / " + (maxComicPages);
            comicImage.sprite = sprite;
            comicText.text = text;
        }

        void ReturnButton(Comic comic)
        {
            comic.Show(DestroyComicPage);
        }
        void PreviousSegmentButton(Comic comic)
        {
            comic.GoToPreviousPage(this);
        }
        void NextSegmentButton(Comic comic)
        {
            comic.GoToNextPage(this);
        }
        void NextBookButton(Comic comic)
        {
            GoToNextBook(comic);
        }

        public void GoToNextBook(Comic comic)
        {
            // The next story's Show plays its turn-in and then destroys this page, while the
            // section is set at once, before that transition finishes.
            comic.nextStory.Show(DestroyComicPage);
            BookManager.Instance.SetSection(comic.nextStory.section);
        }
        public void DestroyComicPage()
        {
            Destroy(gameObject);
        }
    }
}
