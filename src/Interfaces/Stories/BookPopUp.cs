/*
 * Pop-up for one story, created with Instantiate and then given its story through Initialize.
 * While it is open, the main interface is not interactable. The player picks one of two
 * characters, which enables Play. Play starts the game from the saved segment behind a loading
 * screen, while Read opens the story in the book reader. A completed story outside the tutorial
 * also shows Read and its earned stars. Every exit path makes the main interface interactable
 * again and destroys the pop-up.
 */
using Audio;
using Game;
using Loading;
using StoryGame.Data;
using StoryGame.Management;
using UnityEngine;
using UnityEngine.UI;
using Utilities.Inspector;

namespace Interfaces.Stories
{
    public class BookPopUp : MonoBehaviour
    {

        #region FIELDS
        [Header("DATA")]
        [SerializeField] private Image storyImage;
        [SerializeField] private Text title;

        [Header("COMPONENTS")]
        [SerializeField] private Image[] starSprites;

        [Header("CHARACTERS")]
        [SerializeField] private Button leoButton;
        [SerializeField] private Button leonorButton;

        [Header("ANIMATORS")]
        [SerializeField] private Animator leoAnimator;
        [SerializeField] private Animator leonorAnimator;

        [Header("ACTIONS")]
        [SerializeField] private Button playButton;
        [SerializeField] private Button readButton;
        [SerializeField] private Button closeButton;


        [Header("ACTIONS")]
        [ReadOnly] [SerializeField] private bool leoSelected;
        [ReadOnly] [SerializeField] private bool leonorSelected;


        private Story story;
        private StorySaveState saveState;
        private Interfaces.Book.BookInterface book;
        private bool isTutorial;
        private Color originalColor;

        private bool storyCompleted;
        #endregion
        #region MONO_METHODS
        void Awake()
        {
            // Awake runs during Instantiate, before the caller's Initialize. So the main interface
            // is blocked and Play is disabled from the first frame.
            App.AppManager.Instance.mainInterface.interactable = false;
            playButton.interactable = false;

            leoButton.onClick.AddListener(ChooseLeo);
            leonorButton.onClick.AddListener(ChooseLeonor);
            playButton.onClick.AddListener(PlayGame);
            readButton.onClick.AddListener(ReadStory);
            closeButton.onClick.AddListener(() =>
            {
                CloseWindow();
            });
            originalColor = playButton.targetGraphic.color;
            playButton.interactable = false;
        }
        #endregion
        #region CUSTOM_METHODS
        public void Initialize(Story story, Interfaces.Book.BookInterface book, bool isTutorial, Sprite storySprite)
        {
            this.story = story;
            // The save state is read once here for the buttons and stars; PlayGame reads it again
            // when the game starts.
            this.saveState = StorySave.GetStoryState(story);
            this.book = book;
            this.isTutorial = isTutorial;
            storyImage.sprite = storySprite;
            title.text = story.storyName;
            PositionButtons();
        }
        /// <summary>
        /// Stores the name on GameManager and enables Play on the first choice. The chosen animator
        /// gets Selected, and the other gets Not Selected only if it was the selected one. Choosing
        /// the same character again fires Selected again.
        /// </summary>
        private void ChooseLeo()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChooseLeo);
            GameManager.Instance.player = "Leo";
            if (!playButton.interactable)
            {
                playButton.interactable = true;
            }
            leoSelected = true;
            leoAnimator.SetTrigger("Selected");
            if (leonorSelected)
            {
                leonorAnimator.SetTrigger("Not Selected");
            }
            leonorSelected = false;
        }
        private void ChooseLeonor()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChooseLeonor);
            GameManager.Instance.player = "Leonor";
            if (!playButton.interactable)
            {
                playButton.interactable = true;
            }
            leonorSelected = true;
            leonorAnimator.SetTrigger("Selected");
            if (leoSelected)
            {
                leoAnimator.SetTrigger("Not Selected");
            }
            leoSelected = false;
        }
        private void PlayGame()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.Play);
            if (isTutorial) { GameManager.Instance.SetAsTutorial(); }
            // The event system is disabled so no input reaches the interface while loading starts.
            App.AppManager.Instance.eventSystem.enabled = false;
            LoadingScreen.StartLoading();
            StorySaveState state = StorySave.GetStoryState(story);
            // The game starts at the saved segment, or at 0 when the story has no save state.
            GameManager.Instance.StartGame(story, state == null ? 0 : state.currentSegment);
            CloseWindow(false);
        }
        private void ReadStory()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.Play);
            // Destroy in CloseWindow takes effect at the end of the frame, so the line after it
            // still runs.
            book.LoadBoard(story);
            CloseWindow(false);
            // CloseWindow made the main interface interactable, so it is turned off again for the
            // book. BookHUD turns it back on when the book is hidden.
            App.AppManager.Instance.mainInterface.interactable = false;
        }
        private void CloseWindow(bool withSound = true)
        {
            if(withSound) AudioPool.Instance.PlayInterface(Audio.Interfaces.Close);
            App.AppManager.Instance.mainInterface.interactable = true;
            Destroy(gameObject);
        }
        private void SetStars()
        {
            int stars = saveState == null ? 0 : saveState.Stars;
            // Activates the first Stars images and deactivates none, so a new pop-up starts from
            // the prefab's own star state. A count above starSprites.Length would index past the
            // array.
            for (int i = 0; i < stars; i++)
            {
                starSprites[i].gameObject.SetActive(true);
            }
        }

        private void PositionButtons()
        {
            // Only a completed story outside the tutorial shifts Play 74 units left, shows Read
            // and sets the stars.
            if (!isTutorial && saveState != null && saveState.storyCompleted)
            {
                playButton.gameObject.GetComponent<RectTransform>().anchoredPosition += Vector2.left * 74;
                readButton.gameObject.SetActive(true);
                SetStars();
            }
        }
        #endregion
    } 
}
