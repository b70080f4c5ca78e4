/*
 * Pickup on the board that survives Awake only one time in ten. When a sphere enters its trigger,
 * it strips any Flavor or Metal from the sphere, adds the component that matches its type with its
 * sprite, and then destroys itself.
 */
using UnityEngine;

namespace StoryGame.Game_Board.PowerUps
{
    public class PowerUp : MonoBehaviour
    {
        [Header("POWER UP")]
        [SerializeField] private PowerUpTypes type;
        [SerializeField] private Sprite sprite;

        private void Awake()
        {
            Probability();
        }

        private void Probability()
        {
            // Range(1, 101) returns 1 to 100, so only 1 to 10 keep the pickup, a 10% chance.
            int chance = Random.Range(1, 101);

            if(chance > 10)
            {
                Destroy(gameObject);
            }
        }

        private void AttachPowerUpToSphere(GameObject sphere)
        {
            switch(type)
            {
                case PowerUpTypes.Flavor:
                    sphere.AddComponent<Flavor>().Load(sprite);
                    break;
                case PowerUpTypes.Metal:
                    sphere.AddComponent<Metal>().Load(sprite);
                    break;
                // Other types add nothing, but the sphere's earlier power-up has already been
                // removed by then.
                default:
                    break;
            }
        }

        private void RemovePowerUps(GameObject sphere)
        {
            // At once, so their OnDestroy reverts the sphere before the new power-up modifies it.
            DestroyImmediate(sphere.GetComponent<Flavor>());
            DestroyImmediate(sphere.GetComponent<Metal>());
            Debug.Log("RemovePowerUps");
        }

        private void OnTriggerEnter(Collider collider)
        {
            if(collider.gameObject.tag == "Sphere")
            {
                RemovePowerUps(collider.gameObject);
                AttachPowerUpToSphere(collider.gameObject);
                // Destroyed after one use, so each pickup applies only once.
                Destroy(gameObject);
            }
        }
    }
}
