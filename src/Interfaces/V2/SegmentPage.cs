/*
 * Shows one story segment with its page number, title, earned stars and a word preview. It has
 * buttons to play the segment, return to the story cover, move between segments and jump to the
 * next story. It also sets which of those buttons are visible and usable from the saved state.
 * Segment moves go through the owning PlayableStory, which creates the replacement page. This page
 * only provides DestroySegmentPage for callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryGame.Management;
using StoryGame.Data;

using Game;
using Utilities.Inspector;
using Audio;

namespace Interfaces.V2
{
    public class SegmentPage : Page
    {
        #region FIELDS

        [Header("SECTION")]
        [ReadOnly] [SerializeField] public int segment;

        [Header("UI")]
        [SerializeField] private SegmentPreview segmentPreview;

        [Header("UI")]
        [SerializeField] private Text pageNumber;
        [SerializeField] private Text storyTitle;
        [SerializeField] private Image[] segmentStars;

        [Header("BUTTONS")]
        [SerializeField] private Button returnToBookButton;
        [SerializeField] private Button playButton;
        [SerializeField] private Button nextBookButton;

        [Header("FLOW BUTTONS")]
        [SerializeField] private Button previousSegmentButton;
        [SerializeField] private Button nextSegmentButton;

        private Story story;

        #endregion

        #region METHODS

        /// <summary>
        /// Instantiate has already run this object's OnEnable before this method is called. At that
        /// point story was still null, so this method does the first full setup.
        /// </summary>
        public void Initialize(int segment, Story story, PlayableStory playableStory)
        {
            this.segment = segment;
            this.story = story;

            StorySaveState saveState = StorySave.GetStoryState(story);

            InitializeInterface(segment, story, saveState);

            // The lambdas capture playableStory, so each page keeps a reference to the story that
            // created it.
            returnToBookButton.onClick.AddListener(() => ReturnButton(playableStory));
            playButton.onClick.AddListener(PlaySegment);

            previousSegmentButton.onClick.AddListener(() => GoToPreviousSegment(playableStory));
            nextSegmentButton.onClick.AddListener(() => GoToNextSegment(playableStory));
            nextBookButton.onClick.AddListener(() => GoToNextBook(playableStory));

            // Previous is hidden on the first segment, and Next is hidden on the last one.
            previousSegmentButton.gameObject.SetActive(segment > 0);
            nextSegmentButton.gameObject.SetActive(segment < story.segments.Count - 1);

            int storyMaxSegment = saveState.stars.Count;
            // Next is clickable only when this segment has a saved star entry. With 2 entries,
            // segment 1 can move on and segment 2 cannot.
            nextSegmentButton.interactable = (segment < storyMaxSegment);
            // The next-book button is only ever switched on here and in OnEnable, for the last
            // segment of a completed story. Nothing on this page switches it off.
            if (saveState.storyCompleted == true && segment == story.segments.Count - 1)
            {
                nextBookButton.gameObject.SetActive(true);
            }
        }

        private void InitializeInterface(int segment, Story story, StorySaveState saveState)
        {
            storyTitle.text = story.storyName;
            // The number shown is 1-based, so segment 0 of 4 reads "1 / 4".
            pageNumber.text = (segment + 1) + " / " + story.segments.Count;

            SetStars(saveState, segment);

            segmentPreview.LoadPreview(story, segment, saveState);
        }

        /// <summary>
        /// Re-enabling the page repeats the button, star and preview setup, so results from play
        /// done while it was inactive are shown.
        /// </summary>
        private void OnEnable()
        {
            if (story != null)
            {
                previousSegmentButton.gameObject.SetActive(segment > 0);
                nextSegmentButton.gameObject.SetActive(segment < story.segments.Count - 1);

                StorySaveState saveState = StorySave.GetStoryState(story);
                if (saveState != null)
                {
                    int storyMaxSegment = saveState.stars.Count;
                    nextSegmentButton.interactable = (segment < storyMaxSegment);

                    SetStars(saveState, segment);

                    segmentPreview.LoadPreview(story, segment, saveState);

                    if (saveState.storyCompleted == true && segment == story.segments.Count - 1)
                    {
                        nextBookButton.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Activates stars[segment] badges, which are the first ones in the array, and never
        /// deactivates any. Segments with no saved entry show no stars.
        /// </summary>
        private void SetStars(StorySaveState saveState, int segment)
        {
            Debug.Log("SEGMENT: " + segment + " / COUNT: " + saveState.stars.Count);
            if (segment < saveState.stars.Count)
            {
                Debug.Log("Stars: " + saveState.stars[segment]);
            }
            
            
            
            if (saveState != null)
            {
                if (segment < saveState.stars.Count)
                {
                    for (int i = 0; i < saveState.stars[segment]; i++)
                    {
                        segmentStars[i].gameObject.SetActive(true);
                    }
                }
            }
        }

        #region SEGMENT PLAY

        private void PlaySegment()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);

            // The game starts only after a character is picked in the selection dialog, and the
            // picked character is passed on through GameManager.
            BookManager.Instance.characterSelection.Initialize(() => GameManager.Instance.StartGame(story, segment));
        }

        #endregion

        #region STORY NAV

        public void ReturnButton(PlayableStory playableStory)
        {
            // The cover is shown with this page's destroy method as its callback, so the page
            // removes itself afterwards.
            playableStory.Show(DestroySegmentPage);
        }

        public void GoToNextBook(PlayableStory playableStory)
        {
            playableStory.nextStory.Show(DestroySegmentPage);

            // BookManager's current section is updated so later section navigation starts from the
            // next story.
            BookManager.Instance.SetSection(playableStory.nextStory.section);
        }

        private void GoToPreviousSegment(PlayableStory playableStory)
        {
            playableStory.GoToPreviousPage(this);
        }

        private void GoToNextSegment(PlayableStory playableStory)
        {
            playableStory.GoToNextPage(this);
        }

        #endregion

        /// <summary>
        /// Destroys the whole page object. It is used as the finishing callback for hides and
        /// shows.
        /// </summary>
        public void DestroySegmentPage()
        {
            Destroy(gameObject);
        }

        #endregion
    }
}
