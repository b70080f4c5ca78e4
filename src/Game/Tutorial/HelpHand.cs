/*
 * Drives a tutorial pointing-hand animation on a child Animator. StartAnimation fires the "Start"
 * trigger after a 4 s delay, and EndAnimation sets the "Ended" bool.
 */
using System.Collections;
using UnityEngine;

namespace Game.Tutorial
{
    public class HelpHand : MonoBehaviour
    {
        private Animator animator;
        private void Awake()
        {
            animator = GetComponentInChildren<Animator>();
        }
        public void StartAnimation()
        {
            StartCoroutine(Delay_StartAnimation());
        }
        private IEnumerator Delay_StartAnimation()
        {
            yield return new WaitForSeconds(4);
            animator.SetTrigger("Start");
        }

        public void EndAnimation()
        {
            animator.SetBool("Ended", true);
        }
    }
}
