using App;
using Audio;
using Game;
using Loading;
using StoryGame.Data;
using StoryGame.Management;
using UnityEngine;
using UnityEngine.UI;

namespace Interfaces.Stories
{
    /// <summary>
    /// Story button on the shelf. Opens a BookPopUp for the story named by storyName.
    /// </summary>
    public class Book : MonoBehaviour
    {
        #region FIELDS
        [Header("STORY")]
        [SerializeField] private string storyName;
        private Story story;


        [Header("BOOK")]
        [SerializeField] private Interfaces.Book.BookInterface book;

        [Header("COMPONENTS")]
        [SerializeField] private Text text;
        [SerializeField] private Image completedStory;
        [SerializeField] private Image storyImage;

        [Header("POP UPS")]
        [SerializeField] private BookPopUp bookPopUp;

        [Header("TUTORIAL")]
        [SerializeField] private bool isTutorial;

        private Button bookButton;
        #endregion
        #region MONO_METHODS
        // Start is called before the first frame update
        void Start()
        {
            bookButton = GetComponentInChildren<Button>();
            bookButton.onClick.AddListener(StartStory);

            // storyName must exist in StoryDatabase, since the next lines assume a story was
            // found.
            story = StoryDatabase.GetStory(storyName);
            storyImage.sprite = story.sprite;
            text.text = story.storyName;
            IsStoryCompleted();
        }
        void OnEnable()
        {
            // OnEnable can run before Start while story is still unset. Start does the first
            // check.
            if (story != null)
            {
                IsStoryCompleted();
            }
        }
        #endregion
        #region CUSTOM_METHODS
        private void StartStory()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChooseStory);
            // A new pop-up is created on each click and destroys itself when closed.
            Instantiate(bookPopUp).Initialize(story, book, isTutorial, storyImage.sprite);
        }
        /// <summary>
        /// Tutorial stories hide the completed mark until the tutorial is finished, and a story
        /// with no save state counts as not completed.
        /// </summary>
        private void IsStoryCompleted()
        {
            // The saved flag, not AppManager's copy read at start, so a tutorial finished since then
            // shows its mark.
            if (isTutorial && !PlayerPrefsX.GetBool("Tutorial", false))
            {
                completedStory.gameObject.SetActive(false);
            }
            else
            {
                StorySaveState state = StorySave.GetStoryState(story);
                bool stateCompleted = state != null ? state.storyCompleted : false;
                completedStory.gameObject.SetActive(stateCompleted);
            }
        }
        #endregion
    }
}
