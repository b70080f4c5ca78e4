/*
 * Settings page opened from the title screen. Appear loads both volume sliders, resets the credits
 * and starts them scrolling. The return button plays two interface sounds and asks the title
 * interface to go back a page, deactivating this page in the callback it passes.
 */
using UnityEngine;
using UnityEngine.UI;
using Audio;

namespace Interfaces.Settings
{
    public class SettingsInterface : MonoBehaviour
    {
        #region FIELDS
        [Header("SETTINGS")]
        [SerializeField] private RectTransform mainContainer;
        [SerializeField] private MusicSlider musicSlider;
        [SerializeField] private FXSlider fxSlider;
        [SerializeField] private Credits credits;
        [SerializeField] private Button returnButton;

        [Header("INTERFACES")]
        [SerializeField] public TitleInterface titleInterface;
        #endregion

        #region VIRTUAL_METHODS
        void Start()
        {
            returnButton.onClick.AddListener(Dissapear);
        }
        #endregion
        #region CUSTOM_METHODS
        public void Appear()
        {
            LoadSliders();
            credits.ResetElements();
            gameObject.SetActive(true);
            // StartElements starts a coroutine, which Unity refuses on an inactive object, so it
            // comes after this page is activated.
            credits.StartElements();
        }
        public void Dissapear()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChangePage);
            titleInterface.PreviousPage(() =>{
                gameObject.SetActive(false);
            });
        }

        private void LoadSliders()
        {
            musicSlider.LoadMusicVolume();
            fxSlider.LoadFXVolume();
        }
        #endregion
    }
}
