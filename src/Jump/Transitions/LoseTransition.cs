/*
 * Runs the lose-screen sequence after a defeat. Fade starts a coroutine that first removes the
 * platform colliders and floor so the player drops. After the delay it plays the fall sound and
 * fades to black. While the screen is black, it shows the lose block, hides the pause buttons and
 * repositions the camera, the block and the player. It then fades back in, about 0.4 s after the
 * delay has ended.
 */
using System.Collections;
using Audio;
using Jump.Player;
using UnityEngine;
using Utilities.Transitions;

namespace Jump.Transitions
{
    public class LoseTransition : MonoBehaviour
    {
        #region COMPONENTS

        [Header("FLOOR")]
        [SerializeField]
        private GameObject loseBlock;

        [SerializeField]
        private GameObject floor;

        [Header("BLACK SCREEN")]
        [SerializeField]
        private CanvasGroup blackScreen;

        [Header("DISABLES")]
        [SerializeField]
        private Transform platformBlockscontainer;

        #endregion COMPONENTS

        #region VARIABLES

        [Header("TWEAKS")]
        [SerializeField]
        private Camera mainCamera;

        [SerializeField]
        private Transform loseCameraPosition;

        [SerializeField]
        private Transform playerPosition;

        #endregion VARIABLES

        #region CUSTOM METHODS

        public void Fade(float delay)
        {
            StartCoroutine(Fade_Couroutine(delay));
        }

        #endregion CUSTOM METHODS
        private IEnumerator Fade_Couroutine(float delay)
        {
            //Disable
            platformBlockscontainer.DisableAllColliders();
            floor.SetActive(false);

            yield return new WaitForSeconds(delay);

            //Fall audio
            AudioPool.Instance.PlayJumpAudio(JumpAudio.Falling);

            //Screen blackscreen
            blackScreen.FadeInCanvasGroup(0.2f, true);

            yield return new WaitForSeconds(0.2f);

            //Loseclock
            loseBlock.SetActive(true);
            JumpGame.Instance.pauseInterface.DisappearPauseButtons();

            //Position camera
            mainCamera.transform.position = loseCameraPosition.position;

            //Position loseblock
            Vector3 loseBlockPosition = loseBlock.transform.position;
            // Screen point (0,0) is the bottom-left pixel, so the block is placed at the world
            // height of that corner.
            loseBlockPosition.y = mainCamera.ScreenToWorldPoint(Vector2.zero).y;
            loseBlock.transform.position = loseBlockPosition;

            yield return new WaitForSeconds(0.1f);

            //Position player
            Vector3 playerNewPosition = PlayerController.Instance.transform.position;
            // Only the height changes; the player's x and z are kept.
            playerNewPosition.y = playerPosition.position.y;

            PlayerController.Instance.transform.position = playerNewPosition;

            yield return new WaitForSeconds(0.1f);

            //Screen again
            blackScreen.FadeOutCanvasGroup(0.2f, true);
        }
    }
}
