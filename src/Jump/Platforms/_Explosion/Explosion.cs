using UnityEngine;
using Jump.Player;

namespace Jump.Platforms._Explosion
{
    /// <summary>
    /// Explosion prefab script
    /// </summary>
    public class Explosion : MonoBehaviour
    {
        Collider collider;

        // Start is called before the first frame update
        void Start()
        {
            // Requires a Collider on this same object.
            collider = GetComponent<Collider>();
        }

        // Update is called once per frame
        void Update()
        {
            // Runs every frame so the hazard ignores a player who is invincible or already
            // defeated. With no player, the collider keeps its last state.
            if(PlayerController.Instance != null)
            {
                if(PlayerController.Instance.invincible || PlayerController.Instance.defeated)
                {
                    collider.enabled = false;
                }
                else
                {
                    collider.enabled = true;
                }
            }
            
        }

        //Function to decide whether to knock out player if its body is hit
        private void OnTriggerEnter(Collider trigger)
        {
            if(trigger.gameObject.tag == "Body")
            {
                // The Body collider is looked up through its parents to find the controller.
                KnockOutPlayer(trigger.gameObject.GetComponentInParent<PlayerController>());
            }
        }

        //Function to decide whether to knock out player if its collision is touched
        private void OnCollisionEnter(Collision collision)
        {
            if(collision.gameObject.tag == "Player")
            {
                KnockOutPlayer(collision.gameObject.GetComponent<PlayerController>());
            }
        }

        //Funtion method to destroy player
        private void KnockOutPlayer(PlayerController player)
        {
            // Skips a player who is already defeated, so several contacts cause only one knockout.
            if (!player.defeated)
            {
                player.BurstInFlames();
                print("By Explosion");
            }
        }

    }
}
