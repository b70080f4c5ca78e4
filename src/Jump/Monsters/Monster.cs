/*
 * Base behaviour for enemies that the player can stomp, be eaten by or launch away. Collider
 * scripts on child objects call Stomped, EatPlayer or Launched; each of these sets triggered and
 * disables the child colliders, and defeats spawn word spheres or crystals. Eating stores the
 * player so that HidePlayer and ReappearPlayer can later hide it and spit it out, with subclasses
 * supplying StopMovement and RestartMovement. Monsters also disable themselves when the player
 * loses and destroy themselves once they fall below the destruction trigger.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Jump.Player;
using Jump.Words;
using Audio;
using Game;
using Utilities.Transitions;

namespace Jump.Monsters
{
    public class Monster : MonoBehaviour
    {
        [Header("SPAWN")]
        [SerializeField] private Sphere spherePrefab;

        [Header("EXPLOSION")]
        [SerializeField] private GameObject explosionPrefab;

        [Header("REFERENCES")]
        [SerializeField] private Transform mouthPosition;
        [SerializeField] private Transform spitPosition;
        [SerializeField] private Transform deathPosition;
        [SerializeField] private Transform poofPosition;

        protected Animator animator;

        private PlayerController player;
        public bool triggered = false; //Block the trigger if one has already happened

        public BasicDelegates.VoidDelegate PlayerEaten;

        protected virtual void Awake()
        {
            animator = GetComponent<Animator>();
            // Subscribes to a static event, so OnDestroy must unsubscribe or the event would keep
            // referencing destroyed monsters.
            PlayerController.PlayerLost += Disable;
        }

        protected virtual void OnDestroy()
        {
            PlayerController.PlayerLost -= Disable;
        }

        protected virtual void Update()
        {
            // Uses deathPosition rather than the root, so the monster is removed when that marker
            // drops to or below the destruction trigger's height.
            if (this.deathPosition.position.y <= JumpGame.Instance.destructionTrigger.position.y)
            {
                Destroy(this.gameObject);
            }
        }

        public void Stomped()
        {
            triggered = true;
            JumpGame.Instance.currentBlockEnemyDefeated = true;
            animator.SetTrigger("Stomped");

            AudioPool.Instance.PlayJumpAudio(JumpAudio.Stomp);
            AudioPool.Instance.PlayJumpAudio(JumpAudio.MonsterKO);

            StartCoroutine(SpawnSpheres());
            Disable();
        }

        //Called from animation clip when monsters makes `Poof` animation.
        public void TriggerExplosion()
        {
            Instantiate(explosionPrefab, poofPosition.position, Quaternion.identity);
            Destroy(this.gameObject);
        }

        public void EatPlayer(PlayerController player)
        {
            triggered = true;
            if (PlayerEaten != null)
            {
                PlayerEaten();
            }

            // Only the two listed player names pick an eating animation. Any other name sets no
            // trigger, but the player is still moved into the mouth and eaten.
            switch (GameManager.Instance.player)
            {
                case "Leo":
                    {
                        animator.SetTrigger("Eat_Leo");
                    }
                    break;
                case "Leonor":
                    {
                        animator.SetTrigger("Eat_Leonor");
                    }
                    break;
            }

            // Stored for HidePlayer and ReappearPlayer, which therefore must only run after
            // EatPlayer.
            this.player = player;
            player.transform.position = mouthPosition.position;
            player.Eaten();

            AudioPool.Instance.PlayJumpAudio(JumpAudio.Chew);

            // Movement stays halted while the player is in the mouth; ReappearPlayer calls
            // RestartMovement after spitting the player out.
            StopMovement();

            Debug.Log("Player eaten");
            Disable();
        }

        /// <summary>
        /// The player has the `Mask` powerup, which means that it can kill the enemies when its interacting with them.
        /// </summary>
        public void Launched()
        {
            triggered = true;
            JumpGame.Instance.currentBlockEnemyDefeated = true;
            AudioPool.Instance.PlayJumpAudio(JumpAudio.MonsterKO);

            animator.SetTrigger("Hit");

            // The monster flies toward the launch target over 0.7 s and is destroyed 1 s after the
            // launch.
            Transition.MoveBetweenPoints(transform, transform.position, JumpGame.Instance.launchTarget.position, 0.7f);

            StartCoroutine(SpawnSpheres());

            Debug.Log("Hit");
            Disable();
            Destroy(this.gameObject, 1.0f);
        }

        private IEnumerator SpawnSpheres()
        {
            // The count comes from the current story segment. For example, with spheresPerMonster
            // 3 and words still missing, spheres appear at 0, 0.1 and 0.2 s. allWordsAquired is
            // rechecked on every iteration, and crystals spawn without delay. Destroying the
            // monster stops this coroutine, so any spheres not yet spawned are lost.
            for (int i = 0; i < GameManager.Instance.Story.segments[StoryGame.Management.StorySave.SaveState.currentSegment].spheresPerMonster; i++)
            {
                if(!JumpGame.Instance.allWordsAquired)
                {
                    SpawnSphere();
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    SpawnCrystal();
                }
            }
        }

        private void SpawnCrystal()
        {
            var aux = GameManager.Instance.crystal;

            Game.Crystals.Crystal _crystal = Instantiate(aux, transform.position, aux.transform.rotation, JumpGame.Instance.transform);
            _crystal.Initialize(JumpGame.Instance.crystalUI, JumpGame.Instance.mainCamera);
            AudioPool.Instance.PlayJumpAudio(JumpAudio.WordPickUp);
        }

        private void SpawnSphere()
        {
            StoryGame.Management.GameWord _word = WordsPool.WordAquired();
            Sphere sphere = Instantiate(spherePrefab, transform.position, spherePrefab.transform.rotation, JumpGame.Instance.transform);
            sphere.AssignWord(_word.word);
            AudioPool.Instance.PlayJumpAudio(JumpAudio.WordPickUp);
            StoryGame.Management.StorySave.SphereAquired(_word);
        }

        public void Disable()
        {
            // Iterating a Transform visits only direct children, so the root's own collider and
            // any deeper descendants stay enabled.
            foreach (Transform child in transform)
            {
                var collider = child.gameObject.GetComponent<Collider>();

                if (collider != null)
                {
                    collider.enabled = false;
                }
            }
        }

        protected virtual void StopMovement()
        {

        }

        protected virtual void RestartMovement()
        {

        }

        public void HidePlayer()
        {
            player.transform.position = mouthPosition.position;
            PlayerController.Instance.gameObject.SetActive(false);
        }

        /// <summary>
        /// This monster will enable the movement of one of its childs, which is the one that spits.
        /// </summary>
        public void ReappearPlayer()
        {
            player.transform.position = spitPosition.position;
            PlayerController.Instance.gameObject.SetActive(true);
            player.Spitted();

            RestartMovement();

            print("Player spitted by " + name);
        }
    }
}
