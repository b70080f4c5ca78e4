/*
 * Base monster on the story board. Hit-zone components call the virtual TongueHit, BodyHit and
 * BrainHit, which subclasses override to store the sphere in sphereGrabbed and fire Animator
 * triggers. The public methods SphereEaten, MonsterKilled, SpitSphere and DissapearSphere then act
 * on that stored sphere, and each does nothing when none is stored. Killing records the word pair
 * in the save, reveals the monster's word text and replaces the monster with an explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using StoryGame.Management;
using Utilities.Inspector;
using Audio;

namespace StoryGame.Game_Board
{
    public class StoryMonster : MonoBehaviour
    {
        [Header("DATA"), SerializeField] GameWord gameWord;
        /// <summary>
        /// Text object revealed on kill; only the two-argument Initialize sets it.
        /// </summary>
        [ReadOnly, SerializeField] Word monsterWord;

        [Header("EXPLOSION"), SerializeField] Transform explosionPrefab;
        [SerializeField] Transform poofPosition;

        [Header("REFERENCES"), SerializeField] Transform spitPosition;
        [SerializeField] protected Transform mouthPosition;

        [Header("TWEAKS"), SerializeField] protected float maxRandomDelay = 1f;
        [SerializeField] Vector2 spitForce = Vector3.zero;
        protected Animator animator;
        CapsuleCollider bodyCollider;
        SphereCollider brainCollider;
        BoxCollider tongueCollider;

        protected Sphere sphereGrabbed;

        void Awake()
        {
            // Each lookup returns the first collider of that type on this object or its children.
            bodyCollider = GetComponentInChildren<CapsuleCollider>();
            brainCollider = GetComponentInChildren<SphereCollider>();
            tongueCollider = GetComponentInChildren<BoxCollider>();

            animator = GetComponent<Animator>();
            // Disabled here and re-enabled by Delay_Animator after 0 to maxRandomDelay seconds, so
            // monsters spawned together do not start their animations in step.
            animator.enabled = false;

            StartCoroutine(Delay_Animator());
        }

        public virtual void Initialize(GameWord gameWord, Word monsterWord)
        {
            this.gameWord = gameWord;
            this.monsterWord = monsterWord;

            // Each call moves the monster 0.1 further back along local z, so calling Initialize
            // twice nudges it twice.
            transform.localPosition += Vector3.back * 0.1f;
            transform.localEulerAngles = Vector3.zero;
        }
        public virtual void Initialize(GameWord gameWord)
        {
            this.gameWord = gameWord;

            transform.localPosition += Vector3.back * 0.1f;
            transform.localEulerAngles = Vector3.zero;
        }

        IEnumerator Delay_Animator ()
        {
            yield return new WaitForSeconds(Random.Range(0f, maxRandomDelay));

            animator.enabled = true;
        }

        public bool WordIsCorrect(string sphereWord)
        {
            // Plain string equality, so case and whitespace must match exactly.
            return sphereWord == gameWord.word ? true : false;
        }

        public virtual void TongueHit(Sphere sphere)
        {

        }

        public virtual void BodyHit(Sphere sphere)
        {

        }

        public virtual void BrainHit(Sphere sphere)
        {


        }
        public void SphereEaten()
        {
            if (sphereGrabbed != null)
            {
                AudioPool.Instance.PlayStoryAudio(StoryAudio.EatSphere);
                // The eaten sphere's word is recorded in the save before the sphere is destroyed.
                StorySave.SphereEaten(sphereGrabbed.SphereWord);
                Destroy(sphereGrabbed.gameObject);
            }
        }

        public void MonsterKilled()
        {
            if (sphereGrabbed != null)
            {
                StorySave.MonsterKilled(gameWord, sphereGrabbed.SphereWord);
                AudioPool.Instance.PlayStoryAudio(StoryAudio.EnemySqueezed);
                monsterWord.AppearText();
                Destroy(sphereGrabbed.gameObject);

                // TriggerExplosion destroys the monster itself, so nothing else runs on it after
                // this frame.
                TriggerExplosion();
            }
        }

        public void TriggerExplosion()
        {
            Instantiate(explosionPrefab, poofPosition.position, Quaternion.identity);
            Destroy(gameObject);
        }

        public void SpitSphere()
        {
            if (sphereGrabbed != null)
            {
                sphereGrabbed.gameObject.transform.position = spitPosition.position;
                // The spat sphere is moved to spitPosition, reset to scale 2 and reactivated
                // before its physics is re-enabled and the impulse is applied.
                sphereGrabbed.gameObject.transform.localScale = Vector3.one * 2f;

                sphereGrabbed.gameObject.SetActive(true);

                sphereGrabbed.EnableSphere();

                AudioPool.Instance.PlayStoryAudio(StoryAudio.SphereCrash);

                sphereGrabbed.Play();
                // spitForce is a Vector2, so the impulse has no z part.
                sphereGrabbed.rigidbody.AddForce(spitForce, ForceMode.Impulse);
            }
        }

        public void DissapearSphere()
        {
            if (sphereGrabbed != null)
            {
                sphereGrabbed.gameObject.SetActive(false);
            }
        }
    }

}
