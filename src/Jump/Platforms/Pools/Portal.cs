/*
 * Runs the level-end portal. On Start, it reads whether the game uses the book or iPad look and
 * sets the matching animator trigger. When the player's Body collider enters, it hides the crystal
 * HUD, plays the grab sound, tells the player and JumpGame, plays the matching open animation and
 * reports the win to GameManager.
 */
using UnityEngine;
using Game;
using Jump.Player;
using Audio;
using Utilities.Inspector;
using Utilities.Transitions;

namespace Jump.Platforms.Pools
{
    public class Portal : MonoBehaviour
    {
        [Header("SPRITES")]
        [SerializeField] private Sprite iPadSprite;
        [SerializeField] private Sprite bookSprite;
        [Header("STATES")]
        [ReadOnly][SerializeField] private bool isBook;

        Animator animator;

        void Start()
        {
            animator = GetComponentInParent<Animator>();
            isBook = GameManager.Instance.isBook;
            SetSprite();
        }

        private void SetSprite()
        {
            if (isBook)
            {
                animator.SetTrigger("Book");
            }
            else
            {
                animator.SetTrigger("iPad");
            }
        }

        private void OnTriggerEnter(Collider collider)
        {
            // Only a collider tagged Body counts, and the PlayerController is then looked up in
            // its parents.
            if (collider.tag == "Body")
            {
                var player = collider.gameObject.GetComponentInParent<PlayerController>();
                PlayerEntersPortal(player);
            }
        }

        private void PlayerEntersPortal(PlayerController player)
        {
            Transition.FadeOutCanvasGroup(JumpGame.Instance.HudCrystalUI, 0.4f, true);
            AudioPool.Instance.PlayJumpAudio(JumpAudio.GrabBook);
            player.PortalEntered(transform.position);
            JumpGame.PortalEntered();
            if (isBook)
            {               
                animator.SetTrigger("Open_Book");
            }
            else
            {
                animator.SetTrigger("Open_iPad");
            }

            // The win is reported last, after the player and JumpGame have been told about the
            // portal.
            GameManager.Events.WinJump();
        }
    }
}
