/*
 * Drives a fire platform's flame animation loop. After startDelayRange seconds, it alternates the
 * PrepareFlames and Idle animator triggers every flameDelay seconds. The loop runs until Disable
 * stops all coroutines on player loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Audio;
using Game;

namespace Jump.Platforms
{
    public class Fire : Platform
    {
        #region - Variables -
        [SerializeField] private float startDelayRange;

        [Header("FLAMES")]
        [SerializeField] private float flameDelay = 2f;


        Animator animator;
        bool begun;
        #endregion
        #region - Methods -
        void Start()
        {
            animator = GetComponentInChildren<Animator>();
            Begin();
        }

        protected override void Begin()
        {
            // Begin is called from Start and again when Platform.Update activates the platform,
            // and begun makes the cycle start only once.
            if (!begun)
            {
                begun = true;
                StartCoroutine(StartCycle());
            }

        }

        protected override void Disable()
        {
            base.Disable();
            StopAllCoroutines();
        }

        IEnumerator StartCycle()
        {
            yield return new WaitForSeconds(startDelayRange);
            StartCoroutine(FlameCycle());
        }

        IEnumerator FlameCycle()
        {
            yield return new WaitForSeconds(flameDelay);
            animator.SetTrigger("PrepareFlames");
            yield return new WaitForSeconds(flameDelay);
            animator.SetTrigger("Idle");

            // Each cycle lasts two flameDelay waits, 4 seconds at the default, then starts a fresh
            // coroutine for the next cycle.
            StartCoroutine(FlameCycle());
        }


        public void PlayFireSound()
        {
            // The sound plays only while the platform is below the activation trigger.
            if (transform.position.y < JumpGame.Instance.activationTrigger.position.y)
            {
                AudioPool.Instance.PlayJumpAudio(JumpAudio.Fire);
            }
        }
        #endregion
    }
}
