/*
 * Lose screen for the jump game. Appear activates the panel and fades it in, and Start wires the
 * two buttons, each playing the generic button sound first. Home ends the game without finishing
 * the story, and restart calls ResetGame to replay the current segment.
 */
using UnityEngine;
using Utilities.Transitions;
using UnityEngine.UI;
using UnityEngine.Events;
using Audio;

namespace Jump.Interface
{
    public class LosePanel : MonoBehaviour
    {
        [Header("UI")]
        [SerializeField] private CanvasGroup losePanel;
        [SerializeField] public CanvasGroup blur;
        [SerializeField] private Button restartButton, homeButton;

        // Start is called before the first frame update
        void Start()
        {
            homeButton.onClick.AddListener(() =>
            {
                AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);
                // Passing false skips the notification segment change that a finished story
                // triggers.
                Game.GameManager.Instance.GameEnded(false);
            });

            restartButton.onClick.AddListener(() =>
            {
                AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);
                Game.GameManager.Instance.ResetGame();
            });
        }

        public void Appear()
        {
            gameObject.SetActive(true);
            Transition.FadeInCanvasGroup(losePanel, 0.5f);
        }
    }
}
