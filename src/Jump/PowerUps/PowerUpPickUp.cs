/*
 * A collectible that grants its configured power-up by adding that component to the player, then
 * removes itself. It also removes itself once it falls below the destruction trigger.
 */
using Jump.Player;
using UnityEngine;

namespace Jump.PowerUps
{
    public class PowerUpPickUp : MonoBehaviour
    {
        [Header("POWER UP")]
        [SerializeField]
        private PowerUpTypes powerUp;

        protected virtual void Update ()
        {
            if (transform.position.y < JumpGame.Instance.destructionTrigger.position.y)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Pickup is accepted from a trigger hit by a Body-tagged collider or from a solid
        /// collision with the Player tag. Every power-up sets invincible, so nothing can be
        /// collected while another one is active or after defeat.
        /// </summary>
        protected virtual void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.tag == "Body" && !PlayerController.Instance.invincible && !PlayerController.Instance.defeated)
            {
                PowerUpAquired();
            }
        }

        protected virtual void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Player" && !PlayerController.Instance.invincible && !PlayerController.Instance.defeated)
            {
                PowerUpAquired();
            }
        }

        private void PowerUpAquired()
        {
            // Adding the component is enough, because each power-up does its work in its own
            // Start. An unmatched type adds nothing, but the pickup is still destroyed.
            switch (powerUp)
            {
                case PowerUpTypes.Star:
                    PlayerController.Instance.gameObject.AddComponent<Star>();
                    break;
                case PowerUpTypes.Kaioken:
                    PlayerController.Instance.gameObject.AddComponent<Kaioken>();
                    break;
                case PowerUpTypes.Mushroom:
                    PlayerController.Instance.gameObject.AddComponent<Mushroom>();
                    break;
                default:
                    break;
            }

            Destroy(gameObject);
        }
    }
}
