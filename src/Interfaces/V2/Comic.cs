/*
 * Presents a comic as a BookSection made of stacked ComicPage instances. Entering creates page 0
 * and unlocks the next section. Each page then asks this object to replace it with its neighbor.
 * The shared currentComicPage index and the parallel comicSprites and comicTexts arrays define
 * which image and text each page gets.
 */
using UnityEngine;
using UnityEngine.UI;
using Game;

using Utilities.Inspector;
using Interfaces.V2;
using Audio;

namespace Interfaces.V2
{
    public class Comic : BookSection
    {
        #region FIELDS

        [Header("STORY DATA")]
        [SerializeField] public string storyName = "Tutorial";

        [Header("PLAYABLE STORIES")]
        [SerializeField] public PlayableStory nextStory;

        [Header("COMIC PAGE")]
        [SerializeField] private RectTransform comicPagesPivot;
        [SerializeField] private ComicPage comicPagePrefab;

        /// <summary>
        /// comicSprites and comicTexts are indexed together, so both need an entry for every page
        /// index used.
        /// </summary>
        [Header("COMIC ORDER")]
        [SerializeField] private Sprite[] comicSprites;
        [SerializeField] private string[] comicTexts;

        [Header("UI")]
        [SerializeField] private Button enterButton;

        private int currentComicPage = 0;


        #endregion

        #region PROPERTIE

        #endregion

        #region METHODS

        #region INITIALIZE

        /// <summary>
        /// BookManager calls this during its Initialize, so the enter button listener is added
        /// there and not in Awake.
        /// </summary>
        public override void InitializeSection()
        {
            InitializeInterface();
        }

        private void InitializeInterface()
        {
            enterButton.onClick.AddListener(EnterComic);
        }

        #endregion

        #region COMIC

        private void EnterComic()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);

            ComicPage newComicPage = Instantiate(comicPagePrefab, comicPagesPivot.position, Quaternion.identity, comicPagesPivot);
            // The assignment inside the argument list resets the index to 0 before the two array
            // arguments read it, and the page is told the total page count.
            newComicPage.Initialize(this, currentComicPage = 0, comicSprites.Length, comicSprites[currentComicPage], comicTexts[currentComicPage]);

            Hide();

            // BookManager maps "Comic 1" to Tutorial, so opening the comic unlocks the Tutorial
            // section.
            BookManager.Instance.SetMaxAllowedSection("Comic 1");
        }

        public void GoToNextPage(ComicPage comicPage)
        {
            // The old page is given its own destroy method as a hide callback, so it removes
            // itself once hidden.
            comicPage.Hide(comicPage.DestroyComicPage);

            ComicPage newComicPage = Instantiate(comicPagePrefab, comicPagesPivot.position, Quaternion.identity, comicPagesPivot);
            // Arguments evaluate left to right, so the index advances before the arrays are read.
            // At page 2, the new page gets index 3 with element 3 of each array.
            newComicPage.Initialize(this, currentComicPage = currentComicPage + 1, comicSprites.Length, comicSprites[currentComicPage], comicTexts[currentComicPage]);
            // As first sibling, the new page draws beneath the old one while the old one hides.
            newComicPage.transform.SetAsFirstSibling();
        }

        public void GoToPreviousPage(ComicPage comicPage)
        {
            ComicPage newComicPage = Instantiate(comicPagePrefab, comicPagesPivot.position, Quaternion.identity, comicPagesPivot);
            // The index goes back before the arrays are read. From page 3, the new page gets index
            // 2.
            newComicPage.Initialize(this, currentComicPage = currentComicPage - 1, comicSprites.Length, comicSprites[currentComicPage], comicTexts[currentComicPage]);
            newComicPage.Appear(90f);
            // As last sibling, the new page draws above the current one. The current page is
            // destroyed only through the callback passed to Show.
            newComicPage.transform.SetAsLastSibling();

            newComicPage.Show(comicPage.DestroyComicPage);
        }

        #endregion

        #endregion  
    }
}
