/*
 * Runs the claw that drops word spheres onto the board. StartPositioningWords loads the words if
 * none remain and fires an animator trigger. The animation's events then call PositionNextWord,
 * which spawns one sphere per call with a word picked at random and never repeated. Spawned
 * spheres are tracked so DestroySpheres can remove them at the end of a round, and the sprite
 * helpers swap the open and closed claw images.
 */
using StoryGame.Management;
using System.Collections.Generic;
using UnityEngine;
using StoryGame.Game_Board;
using Audio;

namespace StoryGame.Hand
{
    public class HandController : MonoBehaviour
    {

        [Header("DATA")]
        [Utilities.Inspector.ReadOnly]
        [SerializeField]
        private List<SphereWord> sphereWords;

        [Header("")]
        [Header("SPAWNING")]
        [SerializeField]
        private Transform sphereSpawner;
        [SerializeField]
        private Transform sphereParent;
        [SerializeField]
        float spawnOffset = 1.5f;

        [Header("PREFABS")]
        [SerializeField]
        private Sphere spherePrefab;

        // Components
        Animator animator;
        [Header("SPRITES")]
        [SerializeField]
        Sprite closedHand;
        [SerializeField]
        Sprite openHand;

        SpriteRenderer spriteRenderer;


        // States
        int currentCount = 0;

        // Data
        List<Sphere> playSpheres;

        #region Initialization

        void Awake()
        {
            animator = GetComponent<Animator>();
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }

        /// <summary>
        /// Copies the array so that drawing words removes them from this list only, and starts an
        /// empty list of spawned spheres.
        /// </summary>
        public void Initialize(SphereWord[] sphereWords)
        {
            this.sphereWords = new List<SphereWord>(sphereWords);
            playSpheres = new List<Sphere>();
        }

        #endregion

        #region Movement and Positioning

        /// <summary>
        /// Start animation sequence
        /// </summary>
        public void StartPositioningWords(SphereWord[] sphereWords)
        {

            AudioPool.Instance.PlayStoryAudio(StoryAudio.Claw);
            currentCount = 0;

            // Words are reloaded only when the previous run drew them all; if some remain, they
            // are kept and the new array is ignored.
            if (this.sphereWords == null || this.sphereWords.Count == 0)
            {
                Initialize(sphereWords);
            }
            
            animator.SetTrigger("Position_Words");
        }
        /// <summary>
        /// Called by animation event
        /// </summary>
        public void PositionNextWord()
        {
            if (sphereWords.Count > 0)
            {
                SetOpenHandSprite();

                AudioPool.Instance.PlayStoryAudio(StoryAudio.SphereCrash);
                Vector3 offset = currentCount % 2 == 0 ? -Vector3.up * spawnOffset : Vector3.up * spawnOffset;
                Vector3 finalSpawnPosition = sphereSpawner.position + offset;

                Sphere currentSphere = Instantiate(spherePrefab, sphereSpawner.position, sphereSpawner.rotation, sphereParent);
                // Drawing without replacement: with three words, the first three calls each spawn
                // one sphere and remove its word, and later calls do nothing until the list is
                // refilled.
                int randomSphereIndex = Random.Range(0, sphereWords.Count);

                currentSphere.Initialize(sphereWords[randomSphereIndex]);
                sphereWords.RemoveAt(randomSphereIndex);

                playSpheres.Add(currentSphere);

                currentCount++;
            }
        }
        #endregion

        #region Cleanup

        public void DestroySpheres()
        {
            for (int i = 0; i < playSpheres.Count; i++)
            {
                // Spheres may already have destroyed themselves once storyModeEnd is set, and a
                // destroyed Unity object compares equal to null here.
                if(playSpheres[i] != null){
                    Destroy(playSpheres[i].gameObject);
                }
            }

            playSpheres.Clear();
        }

        #endregion

        #region Sprite Helpers

        public void SetCloseHandSprite()
        {
            spriteRenderer.sprite = closedHand;
        }
        public void SetOpenHandSprite()
        {
            spriteRenderer.sprite = openHand;
        }

        #endregion

    }
}
