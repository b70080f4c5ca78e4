/*
 * Represents one story as a BookSection: a cover with the title, star badges and an enter button.
 * It opens SegmentPage instances for the story's segments. Progress comes from the saved state,
 * and the number of saved star entries decides how many segments are unlocked and where entering
 * starts. currentSegment is shared with the page-turning methods, which replace one SegmentPage
 * with another and shift that index.
 */
using Game;
using StoryGame.Management;
using StoryGame.Data;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using StoryGame.Game_Board;
using Audio;

using Utilities.Inspector;

namespace Interfaces.V2
{
    public class PlayableStory: BookSection
    {
        #region FIELDS

        [Header("STORY DATA")]
        [SerializeField] private string storyName = "Tutorial";

        [Header("PLAYABLE STORIES")]
        [SerializeField] public PlayableStory nextStory;

        [Header("SEGMENTS")]
        [SerializeField] private RectTransform segmentsPivot;
        [SerializeField] private SegmentPage segmentPagePrefab;

        [Header("SEGMENTS INFO")]
        [ReadOnly] [SerializeField] private int currentSegment = 0;
        [ReadOnly] [SerializeField] private int maxAllowedSegment = 0;
        /// <summary>
        /// The index of the story's last segment, set from the segment count in InitializeSection.
        /// </summary>
        [ReadOnly] [SerializeField] private int finalSegment;

        [Header("UI")]
        [SerializeField] private Image coverImage;
        [SerializeField] private Text titleText;
        [SerializeField] private Image[] aquiredStars;

        [SerializeField] private Button enterButton;

        private Story story;
        private StorySaveState storySaveState;

        #endregion

        #region METHODS

        #region INITIALIZE

        public override void InitializeSection()
        {
            // The story is looked up by storyName, so that string must match a story the database
            // holds.
            story = StoryDatabase.GetStory(storyName);
            storySaveState = StorySave.GetStoryState(story);

            InitializeInterface();

            // Each saved star entry counts as one reached segment. A missing save state counts as
            // none.
            maxAllowedSegment = storySaveState != null ? storySaveState.stars.Count : 0;
            // Entry starts at the first segment without a saved entry, limited to a valid index.
            // With 5 segments, 3 entries give 3, and 5 or more entries give 4.
            currentSegment = Mathf.Clamp(maxAllowedSegment, 0, story.segments.Count - 1);
            finalSegment = story.segments.Count - 1;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // On the first enable, InitializeSection may not have run yet and story is null, so
            // the refresh is skipped.
            if (story != null)
            {
                // The save state is fetched again because play may have added stars since the last
                // fetch.
                storySaveState = StorySave.GetStoryState(story);
                maxAllowedSegment = storySaveState != null ? storySaveState.stars.Count : 0;
                currentSegment = Mathf.Clamp(maxAllowedSegment, 0, story.segments.Count - 1);

                if (storySaveState != null)
                {
                    // Stars are turned on only when a save state exists. SetStars itself also
                    // requires the story to be marked completed.
                    SetStars();
                }
            }
        }

        private void InitializeInterface()
        {
            titleText.text = story.storyName;
            coverImage.sprite = story.sprite;

            enterButton.onClick.AddListener(EnterStory);
        }

        /// <summary>
        /// Activates the first Stars badges and never turns any off, so aquiredStars needs at least
        /// as many images as the highest star count.
        /// </summary>
        private void SetStars()
        {
            Debug.Log("Story completed: " + storySaveState.storyCompleted);
            if (storySaveState.storyCompleted == true)
            {
                for (int i = 0; i < storySaveState.Stars; i++)
                {
                    aquiredStars[i].gameObject.SetActive(true);
                }
            }
        }

        #endregion

        #region INTERACTION

        private void EnterStory()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);

            // The save state is fetched again just before entering, for the same reason as in
            // OnEnable.
            storySaveState = StorySave.GetStoryState(story);

            SegmentPage newSegmentPage = Instantiate(segmentPagePrefab, segmentsPivot.position, Quaternion.identity, segmentsPivot);
            // The page opens at currentSegment, the value computed from the save data or left by
            // the last page turn.
            newSegmentPage.Initialize(currentSegment, story, this);

            Hide();
        }

        #endregion

        #region SEGMENTS

        public void GoToNextPage(SegmentPage segmentPage)
        {
            segmentPage.Hide(segmentPage.DestroySegmentPage);

            SegmentPage newSegmentPage = Instantiate(segmentPagePrefab, segmentsPivot.position, Quaternion.identity, segmentsPivot);
            // The assignment runs before the story argument is read, so the new page gets the
            // advanced index. From segment 1, it opens segment 2 beneath the page being hidden.
            newSegmentPage.Initialize(currentSegment = currentSegment + 1, story, this);
            newSegmentPage.transform.SetAsFirstSibling();
        }

        public void GoToPreviousPage(SegmentPage segmentPage)
        {
            SegmentPage newSegmentPage = Instantiate(segmentPagePrefab, segmentsPivot.position, Quaternion.identity, segmentsPivot);
            // The index goes back by one, and the new page is placed above the current one. The
            // current page is destroyed through the Show callback once the new page is shown.
            newSegmentPage.Initialize(currentSegment = currentSegment - 1, story, this);
            newSegmentPage.Appear(90f);
            newSegmentPage.transform.SetAsLastSibling();

            newSegmentPage.Show(segmentPage.DestroySegmentPage);
        }

        #endregion

        #endregion  
    }
}
