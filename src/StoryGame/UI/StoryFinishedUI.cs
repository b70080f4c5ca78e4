/*
 * Win panel for the end of a story. AppearWin activates the blur and the panel, waits two
 * end-of-frame yields, then fades the blur in over 0.35 s and the panel over 0.6 s. Once the panel
 * fade completes it reveals the story-wide rating from StorySaveState.Stars, one star every 0.25 s
 * with a sound and a particle. Home fades the panel out and then ends the game through GameManager
 * with true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using StoryGame.Management;
using Game;

namespace StoryGame.UI
{
    public class StoryFinishedUI : MonoBehaviour
    {
        [Header("UI")]
        [SerializeField] private CanvasGroup winPanel;
        [SerializeField] public CanvasGroup blur;
        [SerializeField] private Button homeButton;
        [Header("STARS")]
        [SerializeField] private Image[] starSprites;
        [SerializeField] private GameObject starAquiredParticle;


        void Start()
        {
            // Bound in Start, so the listener is added the first time this object runs while
            // active.
            homeButton.onClick.AddListener(DissapearWin);
        }

        #region Win
        public void AppearWin()
        {
            blur.gameObject.SetActive(true);
            gameObject.SetActive(true);
            StartCoroutine(DelayAppear());
        }
        IEnumerator DelayAppear()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            Utilities.Transitions.Transition.FadeInCanvasGroup(blur, 0.35f, true);
            // Both fades start together, and the stars wait only for the longer panel fade.
            Utilities.Transitions.Transition.FadeInCanvasGroup(winPanel, 0.6f, true, () =>
            {
                StartCoroutine(SetStars());
            });
        }

        IEnumerator SetStars()
        {
            // The rating is read from the shared save, so it reflects stars recorded by every
            // segment so far.
            int stars = StorySave.SaveState.Stars;
            Debug.Log("STARS: " + stars);
            for (int i = 0; i < stars; i++)
            {
                switch (i)
                {
                    case 0: Audio.AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.Star1); break;
                    case 1: Audio.AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.Star2); break;
                    case 2: Audio.AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.Star3); break;
                }
                Instantiate(starAquiredParticle, starSprites[i].transform.position, Quaternion.identity);
                starSprites[i].gameObject.SetActive(true);

                yield return new WaitForSeconds(0.25f);
            }
        }
        public void DissapearWin()
        {
            Audio.AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);

            // Only the win panel fades here; the blur is left to whatever GameEnded does.
            Utilities.Transitions.Transition.FadeOutCanvasGroup(winPanel, 0.15f, true, () =>
            {
                GameManager.Instance.GameEnded(true);
            });
        }
        #endregion
    }
}
