using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

using Utilities.Transitions;

using Jump.Backgrounds;
using Jump.Platforms;
using Jump.Platforms.Pools;

namespace Jump.Platforms
{
    /// <summary>
    /// Platorm Blocks Manager, manages the generation of blocks forever
    /// </summary>
    public class PlatformBlocksManager : MonoBehaviour
    {
        /// <summary>
        /// Throws if the list is null or empty, so read it only after the first or tutorial round
        /// has been created.
        /// </summary>
        public PlatformBlock TopBlock
        {
            get
            {
                return platformBlocksCreated[platformBlocksCreated.Count - 1];
            }
        }

        /*************************************************************
        *                                                            *
        *  CONTAINERS                                                *
        *                                                            *
        *************************************************************/
        #region CONTAINERS
        [HeaderAttribute("CONTAINERS")]
        /// <summary>
        /// Container for all the created platform blocks
        /// </summary>
        [SerializeField]
        public Transform platformBlocksContainer;
        /// <summary>
        /// Starting postion of the blocks when created
        /// </summary>
        [SerializeField]
        Transform blocksStartPosition;
        #endregion

        /*************************************************************
        *                                                            *
        *  POOLS                                                     *
        *                                                            *
        *************************************************************/
        #region POOLS
        [HeaderAttribute("POOL")]
        /// <summary>
        /// Platform blocks blocks prefabs for all the levels pool manager
        /// </summary>
        [SerializeField]
        PlatformBlocksPool platformBlocksPool;
        #endregion

        /*************************************************************
        *                                                            *
        *  BLOCKS                                                    *
        *                                                            *
        *************************************************************/
        #region BLOCKS
        [HeaderAttribute("BLOCKS")]
        /// <summary>
        /// Current active level
        /// </summary>
        [SerializeField]
        int currentLevel = 1;
        /// <summary>
        /// Current max active level to determine blocks variety
        /// </summary>
        [SerializeField]
        int maxLevel = 1;
        #endregion

        /*************************************************************
        *                                                            *
        *  BLOCKS CREATED                                            *
        *                                                            *
        *************************************************************/
        #region BLOCKS CREATED
        [HeaderAttribute("BLOCKS CREATED")]
        /// <summary>
        /// Platform blocks already created and their respective pools to destroy them when needed -> for Go back jump
        /// </summary>
        [SerializeField]
        List<PlatformBlock> platformBlocksCreated;
        #endregion

        //Ref to gameobject Game Camera
        [SerializeField]
        Transform camera;

        // List of blocks to create
        [SerializeField]
        public Queue<PlatformBlock> currentPool;

        //Bool to know when to start creating the blocks
        bool poolingStarted;
        /// <summary>
        /// Once true, CreateNextBlock adds no more blocks; it is cleared only after the camera
        /// returns in MoveToBeginning.
        /// </summary>
        public bool portalEnabled;


        //Vertical Offset between the created blocks
        float verticalOffset;

        /// <summary>
        /// Captured once at Start as the point the camera returns to when the player is sent back.
        /// </summary>
        private Vector3 originalCameraPosition;

        private void Start()
        {
            originalCameraPosition = camera.transform.position;
        }

        //Starts spawning the blocks by giving the manager the current level and the max level
        public void StartLoadingBlocks(int currentLevel, int maxLevel)
        {
            this.currentLevel = currentLevel;
            this.maxLevel = maxLevel;

            poolingStarted = true;

            if (Game.GameManager.Instance.PlayingTutorial)
            {
                CreateTutorialRound();
            }
            else
            {
                // PrepareMovingToFirstBlock has already rebuilt the first round when returned is
                // set, so rebuilding here would stack a duplicate set.
                if(!returned)
                CreateFirstRound();
            }
        }

        //Creates the first round, avalable to be invoked by Container to go back
        void CreateFirstRound()
        {
            // The pool must hold at least three blocks, because Dequeue on an empty queue throws.
            currentPool = new Queue<PlatformBlock>(platformBlocksPool.CreatePool(currentLevel, true));
            platformBlocksCreated = new List<PlatformBlock>();

            // Only the bottom block gets the Start section; the starting blocks are created with
            // immunity.
            CreateBlock(currentPool.Dequeue(), BackgroundSection.Start, true);
            CreateBlock(currentPool.Dequeue(), BackgroundSection.Middle, true);
            CreateBlock(currentPool.Dequeue(), BackgroundSection.Middle, true);

        }

        //Encapsulates the create the first Practice Round
        void CreateTutorialRound()
        {
            // The tutorial pool must hold at least four blocks, and the last one is the End
            // section, since CreateNextBlock adds nothing in the tutorial.
            currentPool = new Queue<PlatformBlock>(platformBlocksPool.CreateTutorialPool());
            platformBlocksCreated = new List<PlatformBlock>();

            CreateBlock(currentPool.Dequeue(), BackgroundSection.Start, true);
            CreateBlock(currentPool.Dequeue(), BackgroundSection.Middle, true);
            CreateBlock(currentPool.Dequeue(), BackgroundSection.Pre_End, true);
            CreateBlock(currentPool.Dequeue(), BackgroundSection.End, true);

        }

        //Creates and store the instantiated blocks
        void CreateBlock(PlatformBlock block, BackgroundSection backgroundSection = BackgroundSection.Middle, bool immunity = false)
        {
                // Blocks stack by cumulative height. With sizes 5, 5 and 8 they sit at 0, 5 and 10
                // above the start, and the next one goes at 18.
                PlatformBlock platformBlock = Instantiate<PlatformBlock>(block, blocksStartPosition.position + Vector3.up * verticalOffset, Quaternion.identity, platformBlocksContainer);
                platformBlocksCreated.Add(platformBlock);
                verticalOffset += platformBlock.VerticalSize; //Updating the vertical offset with the new block vertical size
                platformBlock.Initialize(this, backgroundSection, immunity);
        }

        //Method which is public to allow to remove the platfom block, publicly through destructor
        public void RemoveBlock(PlatformBlock block)
        {
            // Deactivated rather than destroyed; PrepareMovingToFirstBlock destroys the old blocks.
            // Each removal triggers at most one spawn step.
            block.gameObject.SetActive(false);
            CreateNextBlock();
        }

        //Decides wheter to create a next block, if it should create a final level or the normal blocks
        void CreateNextBlock()
        {
            // The tutorial, or a finish that already has its portal, gets no further blocks.
            if (!Game.GameManager.Instance.PlayingTutorial && !portalEnabled)
            {
                if (JumpGame.Instance.allWordsAquired)
                {
                    // Set before spawning, so later removals add nothing past the portal.
                    portalEnabled = true;


                    CreateBlock(platformBlocksPool.GetRandomBlock(BlockType.Normal, currentLevel), BackgroundSection.Pre_End);
                    CreateBlock(platformBlocksPool.GetPortalBlock(currentLevel), BackgroundSection.End);

                    ParallaxManager.Instance.ChangePhase(ParallaxPhases.End);
                }
                else
                {
                    CreateBlock(currentPool.Dequeue());

                    // The queue is checked after the dequeue, so it is refilled as soon as its
                    // last block is used and the next call has one ready.
                    if (currentPool.Count == 0)
                    {
                        //Increment the current level after we get past the first set of blocks for a level, eg. 1-i -> 2-i
                        if (JumpGame.Instance.currentBlockEnemyDefeated)
                        {
                            // The level advances only if the enemy was defeated, and is capped at
                            // maxLevel: 2 becomes 3 with max 3, and 3 stays 3.
                            currentLevel = (currentLevel + 1) >= maxLevel ? maxLevel : currentLevel + 1;
                        }

                        currentPool = new Queue<PlatformBlock>(platformBlocksPool.CreatePool(currentLevel, false));
                        JumpGame.Instance.currentBlockEnemyDefeated = false;
                    }
                }
            }
        }

        public bool returned;

        //Funciton method to go back to the first round instantiating the previous blocks and moving back the camera
        public void PrepareMovingToFirstBlock()
        {
            returned = true;

            // Reset so the rebuilt first round starts again at blocksStartPosition.
            verticalOffset = 0;

            // The old blocks go before a new round is built at the same offsets: the first round
            // here, the tutorial round when StartLoadingBlocks runs again.
            for (int i = 0; i < platformBlocksCreated.Count; i++)
            {
                Destroy(platformBlocksCreated[i].gameObject);
            }

            if (!Game.GameManager.Instance.PlayingTutorial)
            {
                CreateFirstRound();
            }

            // In the tutorial the blocks are not rebuilt here, but the camera still returns.
            StartCoroutine(MoveToBeginning());
        }

        IEnumerator MoveToBeginning()
        {
            Game.BlackScreen.Appear(0.4f);
            // The wait outlasts the 0.4s fade, so the camera jump happens behind a covered screen.
            yield return new WaitForSeconds(0.5f);

            Transition.MoveBetweenPoints(camera, camera.position, originalCameraPosition, 0.1f);

            yield return new WaitForSeconds(0.5f);

            // Cleared only after the move, so block spawning resumes on the rebuilt round.
            portalEnabled = false;

            Transition.FadeInCanvasGroup(JumpGame.Instance.HudCrystalUI);

            // Raised last, once the camera is back at its start.
            Game.GameManager.Events.RestartJump();
        }

    }
}
