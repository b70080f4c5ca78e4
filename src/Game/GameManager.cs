/*
 * Central singleton that starts, ends and restarts a story session. StartGame hides the main menu,
 * loads the save state for the chosen segment, sets the tutorial or reset flags, then raises
 * Events.LoadGame. GameEnded fades to black and runs two chained coroutines. They unload the Story
 * and Jump scenes, close the tutorial, and wait until both scenes are gone before restoring the
 * menu and its music. ResetGame instead rewinds the current segment and unloads Story, then Jump,
 * through sceneUnloaded callbacks, raising LoadGame once Jump is gone.
 */
using UnityEngine;
using Utilities.Inspector;
using App;
using App.Notifications;
using System.Collections;
using Utilities.Files;
using UnityEngine.SceneManagement;
using Game.Crystals;
using Game.Tutorial;
using Jump.Player;
using StoryGame.Management;
namespace Game
{
    public class GameManager : MonoBehaviour
    {
        /* VARIABLES */
        private static GameManager instance;
        [Header("STORIES")]
        [ReadOnly]
        [SerializeField] private StoryGame.Data.Story story;
        [ReadOnly]
        [SerializeField]public string player;
        
        [Header("STATES")]
        [ReadOnly]
        [SerializeField] private bool gameFinished;
        [ReadOnly]
        [SerializeField] private bool lastSegmentFinished;
        [ReadOnly]
        [SerializeField]public bool isBook;
        
        [SerializeField]private bool playingTutorial;
        
        [Header("CRYSTALS")]
        [SerializeField]public Crystal crystal;

        [Header("UI")]
        [SerializeField] private GameObject debugUI;
        [SerializeField] private GameObject winUI;

        [Header("GAME DEBUG")]
        [SerializeField] private bool gameDebug;
        [SerializeField] private string bookName;
        [SerializeField] private int debugSegment;
        
        [Header("DEBUG MODES")]
        [SerializeField]public bool jumpDebugMode;
        [SerializeField]public bool storyDebugMode;
        private bool jumpSceneLoaded;
        private bool storySceneLoaded;

        /* PROPERTIES */
        public static GameManager Instance
        {
            get
            {
                return instance;
            }
        }
        public StoryGame.Data.Story Story
        {
            get
            {
                return story;
            }
        }

        public bool PlayingTutorial
        {
            get
            {
                return playingTutorial;
            }
        }

        /* EVENTS */
        [HideInInspector]
        public static GameEvents Events;

        /* METHODS */
        private void Awake()
        {
            // Instance stays null until this Awake has run, so other components must not reach it
            // before then.
            instance = this;
            PhysicsConfigurations();
        }
        private void PhysicsConfigurations()
        {
            // IgnoreLayerCollision is global, so objects on the Default layer (0) never collide
            // with layers 8 and 9 anywhere in the game.
            Physics.IgnoreLayerCollision(0, 8);
            Physics.IgnoreLayerCollision(0, 9);
        }

        // Start is called before the first frame update
        void Start()
        {
            //Initialize data
            if (gameDebug)
            {
                // With gameDebug on, the menu is skipped and the named book starts at debugSegment
                // with a fixed test player name.
                debugUI.SetActive(true);
                player = "Tester";
                StartGame(StoryDatabase.GetStory(bookName), debugSegment);
            }
        }

        //Called when the menu ends
        public void StartGame(StoryGame.Data.Story story, int segment)
        {
            // The menu is both hidden and made non-interactable for the whole session;
            // GameEnded_Step3 turns both back on.
            AppManager.Instance.mainInterface.gameObject.SetActive(false);
            AppManager.Instance.mainInterface.interactable = false;
            
            print("Game Started: " + story.name);
            this.story = story;

            //Initialize save states
            StorySave.LoadStoryState(story, segment);


            //Story analysis
            StoryCheck();

            // LoadGame is raised last, after the story, save state and tutorial flag are in place,
            // so its handlers can read them.
            gameFinished = false;
            Events.LoadGame();
        }

        /// <summary>
        /// Only a story named exactly "Tutorial" turns on tutorial mode. A save marked ReadyToReset
        /// is rewound to segment 0, after LoadStoryState has loaded it. isBook is set true in every
        /// case.
        /// </summary>
        private void StoryCheck()
        {
            //Tutorial
            if (story.name == "Tutorial")
            {
                SetAsTutorial();
            }
            if (StorySave.SaveState.ReadyToReset)
            {
                StorySave.UpdateCurrentSegment(0);
            }

            isBook = true;
        }

        /// <summary>
        /// The lose panel's home button passes false, which skips the notification segment change.
        /// The player is stopped only if one exists.
        /// </summary>
        public void GameEnded(bool storyFinished = true)
        {
            //Clear data
            if (PlayerController.Instance != null)
            {
                PlayerController.Instance.Stop();
            }
            // Time scale goes back to 1 because the WaitForSeconds calls in the following
            // coroutines run on scaled time and would never finish at 0.
            Time.timeScale = 1;

            print("END GAME");
            gameFinished = true;

            if (storyFinished)
            {
                NotificationsManager.SetSegment("PrimeTime");
            }

            //Transition to menu
            BlackScreen.Appear(0.4f);
            StartCoroutine(GameEnded_Step2());
        }

        private IEnumerator GameEnded_Step2()
        {
            // The black screen covers the switch while this 2.5 s of scaled time passes before the
            // scenes are unloaded.
            yield return new WaitForSeconds(2.5f);

            // Both unloads are started without waiting on them; GameEnded_Step3 polls until each
            // one has finished.
            SceneManager.UnloadSceneAsync("Story");
            SceneManager.UnloadSceneAsync("Jump");
            
            //Tutorial Finished
            if (playingTutorial)
            {
                // Completion flags are stored, and playingTutorial is cleared so the next story is
                // only a tutorial if StoryCheck sets it again.
                TutorialManager.Instance.TutorialFinished();
                playingTutorial = false;
            }

            AudioManager.StopMusic();
            StartCoroutine(GameEnded_Step3());
        } 

        private IEnumerator GameEnded_Step3()
        {
            // Checked once per frame until neither scene is loaded, then one more second passes
            // before the black screen lifts.
            while (SceneManager.GetSceneByName("Story").isLoaded || SceneManager.GetSceneByName("Jump").isLoaded)
            {
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(1);

            BlackScreen.Disappear(0.4f);
            Audio.AudioPool.Instance.PlayMusic(Audio.Music.BrinCuentos);
            AppManager.Instance.mainInterface.gameObject.SetActive(true);
            AppManager.Instance.mainInterface.interactable = true;
        }

        //Reset the story
        public void ResetGame()
        {
            // Restores normal time, shows the loading screen and rewinds the save state with
            // LoadSegment before the scenes are unloaded and reloaded.
            Time.timeScale = 1;

            Loading.LoadingScreen.StartLoading();
            StorySave.SaveState.LoadSegment();
            StartCoroutine(WaitUnload());
        }

        IEnumerator WaitUnload()
        {
            Debug.Log("Unloading");
            yield return new WaitForSeconds(0.5f);
            // The handler is subscribed before the unload starts, so the Story unload event cannot
            // be missed.
            SceneManager.sceneUnloaded += UnloadStory;
            SceneManager.UnloadSceneAsync("Story");
        }

        private void UnloadStory(Scene scene)
        {
            // sceneUnloaded fires for every scene, so the name filters it. The handler removes
            // itself and subscribes UnloadJump before starting the Jump unload, which gives a
            // strict Story-then-Jump order.
            if (scene.name == "Story")
            {
                SceneManager.sceneUnloaded -= UnloadStory;
                SceneManager.sceneUnloaded += UnloadJump;
                SceneManager.UnloadSceneAsync("Jump");
            }
        }

        private void UnloadJump(Scene scene)
        {
            if (scene.name == "Jump")
            {
                SceneManager.sceneUnloaded -= UnloadJump;
                Debug.Log("Unloaded all");
                // Raised only once both scenes are gone. This is the same event StartGame raises,
                // so a reset replays the normal load path.
                Events.LoadGame();
            }
        }

        /* DEBUG */
        public void SetAsTutorial()
        {
            playingTutorial = true;
        }

        public void EraseSaveStateFile()
        {
            // Deletes the whole "/Saves" folder through FilesManager; GameDebugEvents pairs this
            // with PlayerPrefs.DeleteAll.
            FilesManager.EraseFolder("/Saves");
        }
    }
}
