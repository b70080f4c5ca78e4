/*
 * Power-up component that PowerUp adds to a sphere. Load stores the sprite, plays a grab sound,
 * marks the sphere as Flavor with eatImmunity, swaps its sprite and multiplies its rigidbody's
 * mass by massMultiplier. When the component is destroyed, type and immunity are reset and the
 * mass is divided by the same multiplier.
 */
using UnityEngine;
using Audio;
using Utilities.Inspector;

namespace StoryGame.Game_Board.PowerUps
{
    public class Flavor : MonoBehaviour
    {
        // Attached to the Sphere it modifies.
        [Header("MODIFIERS")]
        [ReadOnly][SerializeField] private Sprite flavorSprite;
        private Sphere sphere;
        private SpriteRenderer spriteRenderer;
        private Rigidbody rigidbody;
        /// <summary>
        /// Load multiplies by this and OnDestroy divides by it, so the mass comes back only if the
        /// value stays non-zero and unchanged in between: a mass of 1.0 becomes 0.5 and then 1.0
        /// again.
        /// </summary>
        [ReadOnly][SerializeField] private float massMultiplier = 0.5f;

        private void Awake()
        {
            // Looked up on the sphere's object or its children. Awake runs during AddComponent,
            // before PowerUp calls Load.
            sphere = GetComponentInChildren<Sphere>();
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            rigidbody = GetComponentInChildren<Rigidbody>();
        }

        private void OnDestroy()
        {
            DeleteModifiers();
        }

        public void Load(Sprite sprite)
        {
            flavorSprite = sprite;
            ModifySphere();
        }

        private void ModifySphere()
        {
            AudioPool.Instance.PlayStoryAudio(StoryAudio.FlavorGrab);
            sphere.type = SphereType.Flavor;
            sphere.eatImmunity = true;
            spriteRenderer.sprite = flavorSprite;
            rigidbody.mass *= massMultiplier;
        }

        private void DeleteModifiers()
        {
            Debug.Log("Modifiers deleted");
            sphere.type = SphereType.Normal;
            sphere.eatImmunity = false;
            rigidbody.mass /= massMultiplier;
        }
    }
}
