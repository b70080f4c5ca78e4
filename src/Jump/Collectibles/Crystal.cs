/*
 * Jump-scene collectible. When an object tagged "Player" enters its trigger, it spawns a copy of
 * GameManager's story crystal at its own position under JumpGame, hands it the crystal UI and
 * camera, plays the collectible sound and destroys itself.
 */
using UnityEngine;
using Game;
using Utilities.Inspector;
using Game.Crystals;
using Audio;

namespace Jump.Collectibles
{
    public class Crystal : MonoBehaviour
    {
        [Header("VALUE")]
        [ReadOnly] [SerializeField] private int amount = 1;

        //METHODS
        private void AquiredCrystals()
        {
            Game.Crystals.Crystal storyCrystal = GameManager.Instance.crystal;

            // The spawned crystal keeps the prefab's rotation rather than this object's.
            Game.Crystals.Crystal crystal = Instantiate(storyCrystal, transform.position, storyCrystal.transform.rotation, JumpGame.Instance.transform);
            crystal.Initialize(JumpGame.Instance.crystalUI, JumpGame.Instance.mainCamera);
            AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.Collectible);

            Destroy(gameObject);
        }

        void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.tag == "Player")
            {
                AquiredCrystals();
            }
        }
    }//
}
