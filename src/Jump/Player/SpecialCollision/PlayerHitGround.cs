/*
 * Ends the run once, on the first Player-tagged collision: it disables the contacting collider,
 * calls PlayerController.Dead, plays the landing sound and shows the lose screen.
 */
using Audio;
using Jump.Player;
using UnityEngine;

namespace Jump.Player.SpecialCollision
{
    public class PlayerHitGround : MonoBehaviour
    {
        /// <summary>
        /// Latches after the first hit so that further contacts cannot repeat the defeat.
        /// </summary>
        private bool triggered;

        private void OnCollisionEnter(Collision collision)
        {
            if (!triggered)
            {
                if (collision.gameObject.tag == "Player")
                {
                    triggered = true;

                    PlayerController player = collision.gameObject.GetComponent<PlayerController>();

                    collision.collider.enabled = false;

                    player.Dead();

                    AudioPool.Instance.PlayJumpAudio(JumpAudio.Landing);

                    JumpGame.Instance.pauseInterface.Lose();

                    Debug.Log("Defeated");
                }
            }
        }
    }
}
