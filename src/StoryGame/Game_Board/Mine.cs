/*
 * Destroys a sphere that hits it unless the sphere has mineImmunity, and explodes either way: it
 * plays a sound, spawns the explosion prefab and deactivates itself. ObstaclesBoard.ResetMines
 * calls Reappear on every mine, which reactivates it while enabledMine is true.
 */
using UnityEngine;
using StoryGame.Management;
using Audio;

namespace StoryGame.Game_Board
{
    public class Mine : Obstacle
    {
        [Header("EXPLOSION")]
        [SerializeField] private GameObject explosionPrefab;

        /// <summary>
        /// Gate for Reappear; Start sets it to true.
        /// </summary>
        private bool enabledMine;

        private void Start()
        {
            enabledMine = true;
        }

        private void Explode()
        {
            AudioPool.Instance.PlayStoryAudio(StoryAudio.Mine);
            // The explosion is parented to the mine's parent, so it is not hidden when this object
            // is deactivated.
            Instantiate(explosionPrefab, transform.position, Quaternion.identity, transform.parent);
            gameObject.SetActive(false);
        }

        public void Reappear()
        {
            if(enabledMine)
            {
                gameObject.SetActive(true);
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            if(collision.gameObject.tag == "Sphere")
            {
                // If the sphere has a power up called Metal, do special things!
                Sphere sphere = collision.gameObject.GetComponent<Sphere>();
                if(!sphere.mineImmunity)
                {
                    StorySave.SphereDestroyed(collision.gameObject.GetComponent<Sphere>().SphereWord);
                    Destroy(collision.gameObject);
                }
                Explode();
            }
        }
    }
}
