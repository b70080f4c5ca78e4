/*
 * Power-up component that PowerUp adds to a sphere. Load plays a grab sound, marks the sphere as
 * Metal with mineImmunity, which lets it survive a Mine, swaps its sprite and multiplies its
 * rigidbody's mass by massMultiplier. When the component is destroyed, type and immunity are reset
 * and the mass is divided by the same multiplier.
 */
using UnityEngine;
using Utilities.Inspector;
using Audio;

namespace StoryGame.Game_Board.PowerUps
{
    public class Metal : MonoBehaviour
    {
        // Attached to the Sphere it modifies.
        [Header("MODIFIERS")]
        [ReadOnly][SerializeField] private Sprite metalSprite;
        private Sphere sphere;
        private SpriteRenderer spriteRenderer;
        private Rigidbody rigidbody;
        /// <summary>
        /// A mass of 1.5 becomes 3.0 on Load and goes back to 1.5 on destroy, as long as this value
        /// is unchanged in between.
        /// </summary>
        [ReadOnly][SerializeField] private float massMultiplier = 2.0f;

        private void Awake()
        {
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
            metalSprite = sprite;
            ModifySphere();
        }

        private void ModifySphere()
        {
            AudioPool.Instance.PlayStoryAudio(StoryAudio.MetalGrab);
            sphere.type = SphereType.Metal;
            sphere.mineImmunity = true;
            spriteRenderer.sprite = metalSprite;
            rigidbody.mass *= massMultiplier;
        }

        private void DeleteModifiers()
        {
            sphere.type = SphereType.Normal;
            // With immunity cleared, a Mine destroys this sphere again on contact.
            sphere.mineImmunity = false;
            rigidbody.mass /= massMultiplier;
        }
    }
}
