/*
 * Handles a title-screen monster being struck by a sphere. BrainHit and BodyHit store and hide the
 * sphere, fire an animator trigger and play the eat sound. MonsterKilled or SphereEaten later
 * destroy that stored sphere, so one of the hit methods must run first.
 */
using UnityEngine;
using App;
using Audio;

namespace Interfaces.Title {
    public class Monster : MonoBehaviour {

        /// <summary>REFERENCIA EXTERNA</summary>
        [HideInInspector]
        public HandController hand;

        /// <summary>REFERENCIA EXTERNA</summary>
        [HideInInspector]
        public TitleInterface titleInterface;

        // Animator component attached to the object
        private Animator animator;

        /// <summary>
        /// Set by either hit method. Both follow-up methods dereference it, so they fail if it is
        /// still unset.
        /// </summary>
        private Sphere sphereGrabbed;

        void Awake() {
            animator = GetComponent<Animator>();
        }

        protected virtual void MonsterKilled () {
            titleInterface.HidePlayground(false);
            AppManager.Instance.AddCrystals(10);
            Destroy(sphereGrabbed.gameObject);
            Destroy(gameObject);
        }

        protected virtual void SphereEaten () {
            Destroy(sphereGrabbed.gameObject);
            hand.StartPositioningWords();
        }

        public void BrainHit (Sphere sphere) {
            sphereGrabbed = sphere;
            // The sphere is hidden, not destroyed, so a follow-up method can destroy it later.
            sphereGrabbed.gameObject.SetActive(false);

            animator.SetTrigger("Squeezed");   
            AudioPool.Instance.PlayStoryAudio(StoryAudio.EatSphere);         
        }

        public void BodyHit (Sphere sphere) {
            sphereGrabbed = sphere;
            sphereGrabbed.gameObject.SetActive(false);

            animator.SetTrigger("Normal Catched");
            AudioPool.Instance.PlayStoryAudio(StoryAudio.EatSphere);
        }
        
    }
}
