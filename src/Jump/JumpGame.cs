/*
 * Runs one jump-game session as a scene singleton. LoadGame fills the word and background pools
 * and starts loading platform blocks for the saved segment's level range. StartGame switches the
 * music, shows the pause buttons and, after a one-second wait, resets the per-run flags and spawns
 * the player. Three static delegates connect other code to this object: AllWordsAquired sets
 * allWordsAquired, PortalEntered marks the run finished, and Fell starts the lose fade with the
 * raised delay. ReturnToBeginning resets the save's jump progress and sends the block manager back
 * to its first block.
 */
using System.Collections;
using UnityEngine;
using Game;
using Game.Crystals;
using Jump.Player;
using Jump.Transitions;
using Jump.Backgrounds;
using Jump.Words;
using Audio;
using Utilities.Transitions;
using StoryGame.Management;
using UnityEngine.UI;
using Game.Tutorial;
using Jump.Interface;
using Jump.Platforms;


namespace Jump
{
    public class JumpGame : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake with no duplicate check, so Instance returns whichever JumpGame woke last.
        /// </summary>
        private static JumpGame instance;
        public static JumpGame Instance { get { return instance; } }

        [Header("DEBUG MODE"), SerializeField] public bool enableDebug;

        [Header(""), Header("STATES")]
        public bool allWordsAquired;
        public bool currentBlockEnemyDefeated;

        public bool portalEntered;

        [Header("BLOCKS"), SerializeField] public PlatformBlocksManager platformBlocksManager;

        [Header("INTERFACES"), SerializeField] public PauseInterface pauseInterface;

        [Header("CRYSTALS"), SerializeField] public Crystal crystalPrefab;
        [SerializeField] public CanvasGroup HudCrystalUI;
        [SerializeField] public Transform crystalUI;

        [Header("REFERENCES"), SerializeField] public Transform destructionTrigger;
        [SerializeField] public Transform playerDestructionTrigger;
        [SerializeField] public Transform initialDestructionTrigger;
        [SerializeField] public Transform startFollowCameraPosition;
        [SerializeField] public Transform activationTrigger;
        [SerializeField] public Transform launchTarget;




        [Header("BACKGROUNDS"), SerializeField] public BackgroundsPool backgroundsPool;

        [Header("WORDS"), SerializeField] public WordsPool wordsPool;

        [Header("PLAYER"), SerializeField] PlayerController leoPrefab;
        [SerializeField] PlayerController leonorPrefab;
        PlayerController player;
        [SerializeField] Transform playerStartPosition;

        [SerializeField] public Transform playerCameraTopLimit;
        Vector3 startPosition_playerCameraTopLimit;

        [Header("TRANSITIONS"), SerializeField] LoseTransition loseTransition;


        [Header("ENVIRONMENT"), SerializeField] GameObject environment;
        [SerializeField] public Camera mainCamera;

        // -- DELEGATES
        public static BasicDelegates.VoidDelegate AllWordsAquired;
        public static BasicDelegates.VoidDelegate PortalEntered;
        /// <summary>
        /// Carries a float that Awake routes into Lose as the fade delay.
        /// </summary>
        public static BasicDelegates.FloatDelegate Fell;


        // -------------------------------- CALLBACKS -------------------------------- \\

        private void Awake()
        {
            // The delegates are static and outlive this object, so OnDestroy removes exactly these
            // three handlers; without that, a later raise would still call into a destroyed
            // instance.
            instance = this;

            AllWordsAquired += WordsAquired;
            PortalEntered += FinishedJump;
            Fell += Lose;
        }

        void Start()
        {
            // Cached once so ResetMusts can put the camera's top limit back to its scene position
            // before every run.
            startPosition_playerCameraTopLimit = playerCameraTopLimit.position;
        }

        private void OnDestroy()
        {
            AllWordsAquired -= WordsAquired;
            PortalEntered -= FinishedJump;
            Fell -= Lose;
        }



        // -------------------------------- FUNCTIONALITY -------------------------------- \\
        public void LoadGame(BackgroundType backgroundType)
        {
            // StartGame initialises the words again from the same saved list, so the pool is
            // filled both on load and on start.
            wordsPool.Initialize(StorySave.SaveState.gameWords);
            backgroundsPool.Initialize(backgroundType);
            // The block range is taken from the saved segment's start and final levels.
            platformBlocksManager.StartLoadingBlocks(StorySave.SaveState.currentSegmentStartLevel, StorySave.SaveState.currentSegmentFinalLevel);
        }

        /// <summary>
        /// Clears the per-run flags and the block manager's portal and return state, so a new run
        /// does not begin already finished or with the portal open.
        /// </summary>
        void ResetMusts()
        {
            playerCameraTopLimit.position = startPosition_playerCameraTopLimit;

            allWordsAquired = false;
            platformBlocksManager.portalEnabled = false;
            platformBlocksManager.returned = false;

            portalEntered = false;
        }

        public void StartGame()
        {
            AudioManager.StopMusic();
            AudioPool.Instance.PlayMusic(Music.Jungle);
            pauseInterface.AppearPauseButtons();
            wordsPool.Initialize(StorySave.SaveState.gameWords);
            StartCoroutine(StartGame_Coroutine());
        }

        public IEnumerator StartGame_Coroutine()
        {
            // The one-second wait delays the tutorial hint, the reset and the player spawn, while
            // StartGame itself returns at once.
            yield return new WaitForSeconds(1f);

            if (GameManager.Instance.PlayingTutorial)
            {
                TutorialManager.Instance.jumpTutorial.ShowJumpTilt();
            }

            ResetMusts();

            // Any player value other than that one literal selects the second prefab.
            var playerPrefab = (GameManager.Instance.player == "Leo" ? leoPrefab : leonorPrefab);
            // The player is spawned at playerStartPosition with no rotation, parented to this
            // object, and the reference is kept in player.
            player = Instantiate(playerPrefab, playerStartPosition.position, Quaternion.identity, transform);
        }

        public void Lose(float delay = 0f)
        {
            // Reached directly or through Fell; the default delay of zero starts the fade at once.
            loseTransition.Fade(delay);
        }

        void WordsAquired()
        {
            allWordsAquired = true;
        }

        void FinishedJump()
        {
            portalEntered = true;
            print("FINISHED");

            if (GameManager.Instance.PlayingTutorial)
            {
                TutorialManager.Instance.jumpTutorial.HideJumpTilt();
            }
        }

        public void ReturnToBeginning()
        {
            StorySave.JumpGameBegin();
            platformBlocksManager.PrepareMovingToFirstBlock();
        }
    }
}
