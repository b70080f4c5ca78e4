/*
 * Sequences a story round as a scene-wide singleton. LoadStory prepares the background and hides
 * the environment. StartStory loads the board page and slides the environment into view; only when
 * that move completes does StartGame start the music and the claw. ChooseButton ends the round,
 * which makes live spheres remove themselves, then offers continue or retry depending on whether
 * the segment was completed. RetryStory replays the segment, and HideStory slides the environment
 * away.
 */
using Game.Tutorial;
using StoryGame.Backgrounds;
using StoryGame.Game_Board;
using StoryGame.Hand;
using StoryGame.Progress;
using StoryGame.UI;
using Utilities.Transitions;
using UnityEngine;
using UnityEngine.UI;
using Audio;

namespace StoryGame.Management
{
    public class StoryManager : MonoBehaviour
    {
        private static StoryManager instance;

        [Header("DEBUG MODE")]
        [SerializeField]
        public bool enableDebug;
        [Header("STORY RELATED")]
        [SerializeField]
        private Background background;
        [SerializeField]
        private HandController hand;
        [Header("STORY RELATED")]
        [SerializeField]
        public StoryFinishedUI storyFinishedUI;
        [Header("BOARD RELATED")]
        [SerializeField]
        private Board board;
        [SerializeField]
        private ObstaclesPool obstaclesPool;

        [Header("ENVIRONMENT")]
        [SerializeField]
        public Camera mainCamera;
        [SerializeField]
        GameObject environment;
        [SerializeField]
        Transform gamePosition;
        [SerializeField]
        Transform restPosition;

        [Header("CRYSTALS")]
        [SerializeField]
        public Transform crystalUI;

        [Header("UI")]
        [SerializeField]
        Button retryButton;
        [SerializeField]
        Button continueButton;
        [SerializeField]
        CompletedSegmentUI completedSegmentUI;

        [Header("STATES")]
        [Utilities.Inspector.ReadOnly]
        [SerializeField]
        public bool storyModeEnd;
        /// <summary>
        /// Counts attempts at the current segment: a fresh StartGame sets it to 1 and each retry
        /// raises it.
        /// </summary>
        [Utilities.Inspector.ReadOnly]
        [SerializeField]
        public int tries;

        public static StoryManager Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            // The static instance is whichever StoryManager woke last, and spheres read
            // storyModeEnd through it.
            instance = this;
            retryButton.onClick.AddListener(RetryStory);
            continueButton.onClick.AddListener(ContinueJump);
        }

        public void LoadStory()
        {
            LoadScreen();
            environment.SetActive(false);
        }
        public void StartStory()
        {
            environment.SetActive(true);

            Jump.JumpGame.Instance.pauseInterface.AppearPauseButtons();

            board.LoadPage(Game.GameManager.Instance.Story, StorySave.SaveState,obstaclesPool);

            // StartGame runs from the move's completion callback, so spheres are not spawned
            // before the environment reaches the game position.
            Transition.MoveBetweenPoints(environment.transform, restPosition.position, gamePosition.position, 800f/1000, 0, iTween.EaseType.easeInOutQuad,() => { StartGame(); });
        }
        public void HideStory()
        {
            Transition.MoveBetweenPoints(environment.transform, environment.transform.position, restPosition.position, 100f / 1000, 800f/1000, iTween.EaseType.easeInOutQuad,ResetStoryModeState);
        }

        /// <summary>
        /// Clearing storyModeEnd here, after the environment has left, lets spheres of a later
        /// round survive their first physics step.
        /// </summary>
        void ResetStoryModeState()
        {
            storyModeEnd = false;
            environment.SetActive(false);
        }

        public void ChooseButton()
        {
            // Set first so that any sphere still alive removes itself with a puff on its next
            // physics step.
            storyModeEnd = true;
            hand.DestroySpheres();

            Jump.JumpGame.Instance.pauseInterface.DisappearPauseButtons();

            if(Game.GameManager.Instance.PlayingTutorial)
                Game.Tutorial.TutorialManager.Instance.storyTutorial.HideStoryTilt();

            if (StorySave.SegmentCompleted)
            {
                AppearContinue();
                board.progressBar.MoveToNextStep();
            }
            else
            {
                AppearRetry();
            }
        }

        public void AppearRetry()
        {
            AudioPool.Instance.PlayStoryAudio(StoryAudio.LoseSegment);

            retryButton.gameObject.SetActive(true);
        }
        public void AppearContinue()
        {
            AudioPool.Instance.PlayStoryAudio(StoryAudio.WinSegment);

            continueButton.gameObject.SetActive(true);
        }

        void RetryStory()
        {
            // The saved state is reloaded and written before replaying, and the retry flag passed
            // below keeps tries from resetting to 1.
            tries++;
            StorySave.SaveState.ReloadSpheres();
            StorySave.SaveStoryState();

            // Must be false before StartGame spawns new spheres, or they would remove themselves
            // on their first physics step.
            Instance.storyModeEnd = false;
            
            StartGame(true);
            board.ResetObstacles();

            retryButton.gameObject.SetActive(false);

            Jump.JumpGame.Instance.pauseInterface.AppearPauseButtons();
        }

        void ContinueJump()
        {
            continueButton.gameObject.SetActive(false);
            completedSegmentUI.Appear();
        }

        #region STARTING

        void LoadScreen()
        {
            background.SetRandomBackground();
            hand.SetCloseHandSprite();
        }

        void StartGame(bool retry = false)
        {

            AudioManager.StopMusic();
            if (Game.GameManager.Instance.isBook){
                AudioPool.Instance.PlayMusic(Music.Book);
            }
            else{
                AudioPool.Instance.PlayMusic(Music.iPad);
            }


            // The hand reloads these words only if its previous draw emptied its list.
            hand.StartPositioningWords(StorySave.SaveState.ResizedSphereWords);

            if(!retry)
                tries = 1;

            if(Game.GameManager.Instance.PlayingTutorial)
                Game.Tutorial.TutorialManager.Instance.storyTutorial.ShowStoryTilt();

        }

        #endregion
    }
}
