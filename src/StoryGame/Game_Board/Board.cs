/*
 * Sets up one story page on the board. LoadPage starts the progress bar, fills the page with the
 * current segment's words and configures the animation board. It then swaps in a fresh copy of the
 * obstacle board, and ResetObstacles later resets the mines on that same copy.
 */
using StoryGame.Animation;
using StoryGame.Data;
using UnityEngine;
using StoryGame.Management;
using StoryGame.Progress;
using Game;

namespace StoryGame.Game_Board
{
    public class Board : MonoBehaviour
    {

        [Header("PARTS")]
        [SerializeField]
        private AnimationBoard animationBoard;
        [SerializeField]
        private Page page;
        [SerializeField]
        private Transform obstaclesPivot;
        [SerializeField]
        public ProgressBar progressBar;

        ObstaclesBoard currentObstacleBoard;

        public void LoadPage(Story story, StorySaveState saveState,ObstaclesPool obstaclePool)
        {
            // Progress is one-based: with currentSegment 2 in a 5-segment story, the bar starts at
            // step 3 of 5.
            progressBar.Initialize(saveState.currentSegment + 1, story.segments.Count);

            page.LoadSegment(story.segments[saveState.currentSegment], saveState.gameWords, saveState.positionedWords);

            animationBoard.SetAnimationBoard(story);

            // Only one obstacle copy lives under the pivot, so the previous one is destroyed
            // before the next is instantiated as the pivot's child.
            if (currentObstacleBoard != null)
                Destroy(currentObstacleBoard.gameObject);

            ObstaclesBoard board;

            if(GameManager.Instance.PlayingTutorial)
            {
                board = obstaclePool.GetTutorialBoard();
            }
            else
            {
                board = obstaclePool.GetObstacleBoard(story.segments[StorySave.SaveState.currentSegment].obstacleBoard);
            }


            currentObstacleBoard = Instantiate(board, obstaclesPivot.position, obstaclesPivot.rotation, obstaclesPivot);
        }
        public void ResetObstacles()
        {
            currentObstacleBoard.ResetMines();
        }
    }
}
