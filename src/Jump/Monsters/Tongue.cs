/*
 * A monster that plays its Tongue animation on a loop. Each cycle waits attackInterval, sets the
 * trigger, waits attackTime and restarts, so with the defaults it attacks once every 3 seconds.
 */
using UnityEngine;
using System.Collections;

namespace Jump.Monsters
{
    public class Tongue : Monster
    {
        [SerializeField] private GameObject tongue;

        [Header("ATTACK")]
        [SerializeField] private float attackInterval = 2.0f;
        [SerializeField] private float attackTime = 1.0f;

        private void Start()
        {
            StartCoroutine(Attack());
        }

        private IEnumerator Attack()
        {
            yield return new WaitForSeconds(attackInterval);
            animator.SetTrigger("Tongue");

            yield return new WaitForSeconds(attackTime);
            StartCoroutine(Attack());
        }
    }
}
