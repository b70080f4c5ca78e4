/*
 * Runs a fixed solid obstacle that applies no force. A hit only plays the solid sound and swaps to
 * the bounce sprite for 0.2 seconds. A flag blocks repeat reactions for 0.3 seconds after each
 * hit.
 */
using Audio;
using System.Collections;
using UnityEngine;

namespace StoryGame.Game_Board
{
    public class StaticSolid : Obstacle
    {
        [Header("SPRITES")]
        [SerializeField] private Sprite bounceSprite;
        [SerializeField] private Sprite normalSprite;
        private SpriteRenderer spriteRenderer;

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
                ChangeToBounceSprite();
                AudioPool.Instance.PlayStoryAudio(StoryAudio.Solid);
                // The lockout runs longer than the sprite flash, so a hit during the flash does
                // not restart it.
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
