/*
 * Drives the in-game pause overlay: Start wires the pause, play, retry, home and settings buttons,
 * and the public methods show or hide the blur, the pause menu, the pause button and the lose
 * panel. Pausing freezes game time by setting Time.timeScale to 0, and resuming sets it back to 1.
 * The blur and menu CanvasGroups are activated before they fade in and are deactivated only after
 * their fade-out finishes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jump.Interface
{
    public class PauseInterface : MonoBehaviour
    {
        [Header("LOSE")]
        [SerializeField] public LosePanel losePanel;

        [Header("PAUSE")]
        [SerializeField] public CanvasGroup blur;
        [SerializeField] public CanvasGroup pauseMenu;
        [SerializeField] private Button pauseButton;
        [SerializeField] public Button playButton;
        [SerializeField] public Button retryButton;
        [SerializeField] public Button homeButton;
        [SerializeField] public Button settingButton;

        [Header("SETTINGS")]
        [SerializeField] private SettingsPanel settingsPanel;

        private void Start()
        {
            pauseButton.onClick.AddListener(AppearPauseMenu);
            playButton.onClick.AddListener(DisappearPauseMenu);
            // Retry plays the reset sound before asking the game manager to reset the game, while
            // home plays the generic click and ends the game with a false result.
            retryButton.onClick.AddListener(() => {
                Audio.AudioPool.Instance.PlayJumpAudio(Audio.JumpAudio.Reset);
                Game.GameManager.Instance.ResetGame();
            });
            homeButton.onClick.AddListener(() => {
                //Loading next scene means leaving the current one, in this case, it means losing...
                Audio.AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);
                Game.GameManager.Instance.GameEnded(false);
            });
            settingButton.onClick.AddListener(() => {
                Audio.AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);
                settingsPanel.AppearSettings();
            });
        }

        public void Lose()
        {
            losePanel.Appear();
        }

        public void AppearPauseMenu()
        {
            Audio.AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);

            //UI (icon)
            Time.timeScale = 0;
            // The pause button is hidden while the menu is open, so the menu cannot be opened
            // again on top of itself.
            pauseButton.gameObject.SetActive(false);
            blur.gameObject.SetActive(true);
            pauseMenu.gameObject.SetActive(true);

            //Animations
            Utilities.Transitions.Transition.FadeInCanvasGroup(blur, 0.01f, true);
            Utilities.Transitions.Transition.FadeInCanvasGroup(pauseMenu, 0.01f, true);
        }

        public void DisappearPauseMenu()
        {
            Audio.AudioPool.Instance.PlayInterface(Audio.Interfaces.Play);

            //UI (icon)
            Time.timeScale = 1;
            // The pause button comes back at once, but the blur and menu stay active until their
            // 0.1 s fades complete and the callbacks switch them off.
            pauseButton.gameObject.SetActive(true);

            //Animations
            Utilities.Transitions.Transition.FadeOutCanvasGroup(blur, 0.1f, true, () =>
            {
                blur.gameObject.SetActive(false);
            });
            
            Utilities.Transitions.Transition.FadeOutCanvasGroup(pauseMenu, 0.1f, true, () =>
            {
                pauseMenu.gameObject.SetActive(false);
            });
        }
        
        /// <summary>
        /// Shows only the blur with a slower 0.8 s fade; unlike AppearPauseMenu, it leaves
        /// Time.timeScale and the pause menu untouched.
        /// </summary>
        public void AppearBlur()
        {
            blur.gameObject.SetActive(true);
            Utilities.Transitions.Transition.FadeInCanvasGroup(blur, 0.8f, true);
        }

        public void DisappearBlur()
        {
            Utilities.Transitions.Transition.FadeOutCanvasGroup(blur, 0.2f, true, () =>
            {
                blur.gameObject.SetActive(false);
            });
        }

        public void AppearPauseButtons()
        {
            pauseButton.gameObject.SetActive(true);
        }

        public void DisappearPauseButtons()
        {
            pauseButton.gameObject.SetActive(false);
        }
    }
}
