/*
 * Makes a cloud platform vanish after the player touches it. It plays a sound, removes the
 * collider at once, and fades the child sprite to transparent over fadeTime. The poof particle
 * spawns from the fade callback once the fade finishes.
 */
using UnityEngine;
using Audio;
using Utilities.Transitions;

namespace Jump.Platforms
{
    public class Cloud : Platform
    {
        #region - Variables -
        [Header("PARTICLES")]
        [SerializeField] private GameObject cloudPoofParticle;

        [Header("FADING")]
        [SerializeField] private float fadeTime = 0.6f;
        #endregion
        #region - Methods -

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Player")
            {
                AudioPool.Instance.PlayJumpAudio(JumpAudio.Cloud);
                // Removing the collider first stops further collisions while the fade runs.
                Destroy(collider);
                Dissapear();
            }
        }

        private void Dissapear()
        {
            Transition.FadeSpriteRenderer(GetComponentInChildren<SpriteRenderer>(), 0, fadeTime, false, easeType: iTween.EaseType.easeInOutQuad, callback: TriggerParticle);
        }

        private void TriggerParticle()
        {
            Instantiate(cloudPoofParticle, transform.position, Quaternion.identity);
        }
        #endregion
    }
}
