/*
 * End-of-segment panel. Appear activates it, hides every star, fades the canvas group in over 0.25
 * s and only then starts the coroutine that scores the segment and reveals its stars. Menu ends
 * the game through GameManager with false, next fades the panel out and then raises the
 * story-mode-ended event, and reset asks GameManager to reset.
 */
using StoryGame.Management;
using Game;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace StoryGame.UI
{
    public class CompletedSegmentUI : MonoBehaviour
    {
        [Header("UI")]
        [SerializeField] private CanvasGroup canvasGroup;
        [Header("STARS")]
        [SerializeField] private Image[] starSprites;
        [SerializeField] private GameObject starAquiredParticle;
        [Header("BUTTONS")]
        [SerializeField] private Button menuButton;
        [SerializeField] private Button nextButton;
        [SerializeField] private Button resetButton;


        void Awake()
        {
            menuButton.onClick.AddListener(() =>
            {
                Audio.AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);
                GameManager.Instance.GameEnded(false);
            });
            nextButton.onClick.AddListener(Continue);
            resetButton.onClick.AddListener(ResetGame);
        }

        public void Appear()
        {
            gameObject.SetActive(true);
            ResetStars();

            Utilities.Transitions.Transition.FadeInCanvasGroup(canvasGroup, 0.25f, true, () =>
            {
                StartCoroutine(SetStars());
            });
        }
        /// <summary>
        /// Stars shown by an earlier Appear are hidden, so each showing reveals only the new score.
        /// </summary>
        private void ResetStars()
        {
            foreach (Image star in starSprites)
            {
                star.gameObject.SetActive(false);
            }
        }
        public void Continue()
        {
            Audio.AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);

            Utilities.Transitions.Transition.FadeOutCanvasGroup(canvasGroup, 0.4f, true, () =>
            {
                GameManager.Events.StoryModeEnded();
            });
        }
        private void ResetGame()
        {
            Audio.AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);

            GameManager.Instance.ResetGame();
        }

        IEnumerator SetStars()
        {
            // Scoring happens here, so the segment's stars are saved only after the fade-in
            // finishes, from StoryManager's try count.
            int stars = StorySave.SetSegmentStars(StorySave.SaveState.currentSegment, StoryManager.Instance.tries);
            for (int i = 0; i < stars; i++)
            {
                // Each star index plays its own sound, and starSprites needs at least 3 entries
                // since the score can be 3.
                switch (i)
                {
                    case 0: Audio.AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.Star1); break;
                    case 1: Audio.AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.Star2); break;
                    case 2: Audio.AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.Star3); break;
                }
                // The particle is spawned at the star's world position with no parent.
                Instantiate(starAquiredParticle, starSprites[i].transform.position, Quaternion.identity);
                starSprites[i].gameObject.SetActive(true);

                // Stars appear one every 0.25 s.
                yield return new WaitForSeconds(0.25f);
            }
        }
    }
}
