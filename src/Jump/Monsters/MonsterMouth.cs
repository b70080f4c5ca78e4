/*
 * Turns a player touching a monster's mouth into either a launch or an eat. Body-tagged triggers
 * and Player-tagged collisions both resolve to the player controller. Invincibility launches the
 * monster; otherwise it eats only if no earlier stomp, launch or eat has set triggered.
 */
using Jump.Player;
using UnityEngine;

namespace Jump.Monsters
{
    public class MonsterMouth : MonoBehaviour
    {
        private void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.tag == "Body")
            {
                MouthTouched(collider.gameObject.GetComponentInParent<PlayerController>());
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Player")
            {
                MouthTouched(collision.gameObject.GetComponent<PlayerController>());
            }
        }

        private void MouthTouched(PlayerController player)
        {
            //Find `Monster` in direct or indirect parent
            Monster monster = GetComponentInParent<Monster>();

            if (player.invincible)
            {
                monster.Launched();
            }
            else if (!monster.triggered)
            {
                monster.EatPlayer(player);
            }
        }
    }
}
