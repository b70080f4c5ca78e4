/*
 * Shows one segment of a story on the page and sets the progress bar to that segment's position
 * among the story's segments.
 */
using UnityEngine;

using StoryGame.Progress;
using StoryGame.Data;

namespace Interfaces.Book
{
    public class BookBoard : MonoBehaviour
    {
        #region FIELDS

        [Header("PARTS")]
        [SerializeField] private BookPage page;
        [SerializeField] private ProgressBar progressBar;

        #endregion // FIELDS

        #region METHODS

        #region PAGES

        public void LoadPage(Story story, int segment)
        {
            // An index at or past the segment count only logs a message, and the page and progress
            // bar keep what they were showing.
            if (segment < story.segments.Count)
            {
                // The bar gets a 1-based position. Segment 0 of a 5-segment story shows as 1 of 5.
                progressBar.Initialize(segment + 1, story.segments.Count);
                page.LoadSegment(story.segments[segment]);
            }
            else
            {
                Debug.Log("LAST SEGMENT REACHED");
            }
        }

        #endregion // PAGES

        #endregion // METHODS
    }
}
