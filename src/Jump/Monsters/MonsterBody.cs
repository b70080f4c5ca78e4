using UnityEngine;
using Jump.Player;

namespace Jump.Monsters
{
    /// <summary>
    /// Side collider of a monster: touching the player knocks the player out, or launches the
    /// monster if the player is invincible.
    /// </summary>
    public class MonsterBody : MonoBehaviour
    {

        private void OnTriggerEnter(Collider collider)
        {
            var aux = collider.gameObject.GetComponentInParent<PlayerController>();

            // Trigger contacts come from the player's child tagged "Body", while solid collisions
            // come from the root tagged "Player".
            if (collider.gameObject.tag == "Body" &&
                !aux.defeated)
            {
                KnockOutPlayer(aux);
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            var aux = collision.gameObject.GetComponent<PlayerController>();

            if (collision.gameObject.tag == "Player" &&
                !aux.defeated)
            {
                KnockOutPlayer(aux);
            }
        }

        private void KnockOutPlayer(PlayerController player)
        {
            // Turned off first so the same contact cannot fire twice.
            GetComponent<Collider>().enabled = false; //Disable collision in body

            Monster monster = GetComponentInParent<Monster>();

            //Check if the player is invincible at the moment. If it is, the monster will be launched. Otherwise, the player will be defeated.
            //Check has to be performed before `invincible` on player is set to false
            if (player.invincible)
            {
                monster.Launched();
            }
            else if (!player.defeated && !monster.triggered)
            {
                // No knockout once the monster has been stomped or is already eating.
                player.KnockOut();
            }
        }
    }
}
