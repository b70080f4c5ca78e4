/*
 * Collectible crystal on the story board. When a collider tagged Sphere enters its trigger, it
 * spawns the game's crystal prefab at its position (skipped when isTutorial is set), plays the
 * collectible sound and destroys itself.
 */
using Audio;
using Game.Crystals;
using StoryGame.Management;
using UnityEngine;
using Utilities.Inspector;

namespace StoryGame.Collectibles
{
    public class Crystal : MonoBehaviour
    {
        [Header("TWEAKS"), SerializeField] bool isTutorial;

        [Header("VALUE"), ReadOnly, SerializeField] int amount = 1;


        void AquiredCrystals()
        {
            if (!isTutorial)
            {
                var crystalPrefab = Game.GameManager.Instance.crystal;
                // The spawned crystal is parented under StoryManager and initialised with that
                // manager's crystal UI and main camera.
                var crystal = Instantiate(crystalPrefab, transform.position,
                    crystalPrefab.transform.rotation,
                    StoryManager.Instance.transform);
                crystal.Initialize(StoryManager.Instance.crystalUI, StoryManager.Instance.mainCamera);
            }
            AudioPool.Instance.PlayStoryAudio(StoryAudio.Collectible);
            // Destroyed in both modes, so each crystal can be collected only once.
            Destroy(gameObject);
        }

        public void AppearCrystal()
        {
            // An inactive crystal gets no trigger events, so it cannot be collected until this
            // runs.
            gameObject.SetActive(true);
        }

        private void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.tag == "Sphere")
            {
                AquiredCrystals();
            }
        }
    }
}
