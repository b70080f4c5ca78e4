using UnityEngine;
using Jump.Player;

namespace Jump.Platforms._Ice
{
    /// <summary>
    /// Ice Spikes script for prefabs
    /// </summary>
    public class IceSpikes : MonoBehaviour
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
            // Runs every frame so the spikes ignore a player who is invincible or already
            // defeated.
            if (PlayerController.Instance != null)
            {
                if (PlayerController.Instance.invincible || PlayerController.Instance.defeated)
                {
                    collider.enabled = false;
                }
                else
                {
                    collider.enabled = true;
                }
            }
        }

        //Function to determine of the body is hitted with spike trigger collision
        private void OnTriggerEnter(Collider trigger)
        {
            // Spikes react only to Body triggers, not to plain collisions.
            if (trigger.gameObject.tag == "Body")
            {
                KnockOutPlayer(trigger.gameObject.GetComponentInParent<PlayerController>());
            }
        }

        //Function to knock out the player freezing it
        private void KnockOutPlayer(PlayerController player)
        {
            // Skips a player who is already defeated, so repeated contacts freeze only once.
            if (!player.defeated)
            {
                player.Frozen();
                print("By Ice");
            }
        }

    }
}
