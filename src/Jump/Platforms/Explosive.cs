/*
 * Runs a countdown bomb platform. Once Platform activates it, Begin starts a coroutine that waits
 * startDelay, ticks currentCountdown down every stepTime seconds, swaps the sprite near the end
 * and hands off to Explode. Explode plays sound and particles, turns on the explosion object,
 * steps through two more sprites and destroys the platform. Disable runs on player loss, stops
 * both coroutines and shuts off the explosion object and its collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Audio;

namespace Jump.Platforms
{
    public class Explosive : Platform
    {
        #region - Variables -
        [Header("EXPLODING")]
        [SerializeField] private GameObject explosion;
        [SerializeField] private Sprite[] sprites;
        [SerializeField] private GameObject explosionParticles;

        [Header("STATES")]
        [SerializeField] private int currentCountdown;
        private int currentSprite;
        private bool activated;
        private SpriteRenderer spriteRenderer;

        [Header("COUNTDOWN")]
        [SerializeField] private int startCount = 3;
        [SerializeField] private float startDelay = 0.5f;
        [SerializeField] private float stepTime = 1.5f;


        #endregion
        #region - Methods -

        void Start()
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            currentCountdown = startCount;
        }

        protected override void Begin()
        {
            StartCoroutine(Countdown(stepTime));
        }

        protected override void Disable()
        {
            base.Disable();
            StopAllCoroutines();
            explosion.GetComponent<Collider>().enabled = false;
            explosion.gameObject.SetActive(false);
        }

        IEnumerator Countdown(float step)
        {
            yield return new WaitForSeconds(startDelay);
            // With startCount 3, startDelay 0.5 and stepTime 1.5, the loop runs three times, so
            // Explode starts 5 seconds after activation.
            while (currentCountdown > 0)
            {
                yield return new WaitForSeconds(step);
                currentCountdown--;

                if(currentCountdown == 1)
                {
                    spriteRenderer.sprite = sprites[2];
                }
            }

            StartCoroutine(Explode());
        }

        IEnumerator Explode()
        {
            AudioPool.Instance.PlayJumpAudio(JumpAudio.Explosion);
            Instantiate(explosionParticles, transform.position, Quaternion.identity);

            explosion.SetActive(true);
            // Explode shows sprites 3 and then 4, and the countdown uses sprite 2, so the sprites
            // array needs at least five entries.
            currentSprite = 3;
            spriteRenderer.sprite = sprites[currentSprite];

            yield return new WaitForSeconds(0.2f);

            currentSprite++;
            spriteRenderer.sprite = sprites[currentSprite];

            yield return new WaitForSeconds(0.5f);

            Destroy(gameObject);
        }
        #endregion
    }
}
