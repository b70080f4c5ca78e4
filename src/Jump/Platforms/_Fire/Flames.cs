/*
 * Knocks out the player when a Player-tagged collider touches the flame trigger. The
 * PlayerController is found on that collider's parents.
 */
using UnityEngine;
using Jump.Player;

namespace Jump.Platforms._Fire
{
    public class Flames : MonoBehaviour
    {
        #region - Methods -
        void OnTriggerEnter(Collider trigger)
        {
            if (trigger.gameObject.tag == "Player")
            {
                KnockOutPlayer(trigger.gameObject.GetComponentInParent<PlayerController>());
            }
        }

        private void KnockOutPlayer(PlayerController player)
        {
            // The defeated check keeps a second touch from bursting an already beaten player.
            if (!player.defeated)
            {
                player.BurstInFlames();
                print("By Flames");
            }
            
        }
        #endregion
    }
}
