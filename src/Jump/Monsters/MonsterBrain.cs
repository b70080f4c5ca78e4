using UnityEngine;
using Jump.Player;

namespace Jump.Monsters
{
    /// <summary>
    /// Top collider: a player landing here stomps the monster, or launches it if invincible.
    /// </summary>
    public class MonsterBrain : MonoBehaviour
    {
        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Player")
            {
                var aux = collision.gameObject.GetComponent<PlayerController>();

                //Find `Monster` in direct or indirect parent
                Monster monster = GetComponentInParent<Monster>();

                //Check if the player is invincible at the moment. If it is, the monster will be launched and destroyed.
                if (aux.invincible)
                {
                    monster.Launched();
                }
                else
                {
                    // Stomped disables the child colliders, which ends further contacts from this
                    // brain.
                    monster.Stomped();
                }
            }
        }
    }
}
