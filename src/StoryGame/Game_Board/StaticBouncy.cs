/*
 * Runs a fixed bouncy obstacle. When a rigidbody hits it, it pushes the body along the contact
 * impulse direction with a set strength, plays the bounce sound and briefly shows a bounce sprite.
 * It then ignores further hits for 0.3 seconds.
 */
using Audio;
using System.Collections;
using UnityEngine;

namespace StoryGame.Game_Board
{
    public class StaticBouncy : Obstacle
    {
        [Header("SPRITES")]
        [SerializeField] private Sprite bounceSprite;
        [SerializeField] private Sprite normalSprite;
        private SpriteRenderer spriteRenderer;
        
        [Header("TWEAKS")]
        [SerializeField] private float collisionImpulse = 2;
        private bool soundEnable = true;

        private void Awake()
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
        private void ChangeToBounceSprite()
        {
            spriteRenderer.sprite = bounceSprite;
            StartCoroutine(ReturnToNormalSprite());
        }

        IEnumerator ReturnToNormalSprite()
        {
            yield return new WaitForSeconds(0.2f);
            spriteRenderer.sprite = normalSprite;
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (soundEnable)
            {
                Vector3 forceDir = collision.impulse.normalized;
                collision.rigidbody.AddForce(forceDir * collisionImpulse, ForceMode.Impulse);
                AudioPool.Instance.PlayStoryAudio(StoryAudio.Bouncy);
                ChangeToBounceSprite();
                // While this is false, a hit gives no push, no sound and no flash, so the body
                // cannot be pushed again until EnableSoundDelay resets the flag.
                soundEnable = false;
                StartCoroutine(EnableSoundDelay());
            }
        }

        IEnumerator EnableSoundDelay()
        {
            yield return new WaitForSeconds(0.3f);
            soundEnable = true;
        }
    }
}
