/*
 * Shows or hides a settings panel by activating its own GameObject. Start calls the sliders'
 * volume loaders and wires the close button. Unity runs Start on the first activation, so a panel
 * that begins hidden loads its volumes when first shown.
 */
using Interfaces.Settings;
using UnityEngine;

namespace Jump.Interface
{
    public class SettingsPanel : MonoBehaviour
    {
        [Header("BUTTONS")]
        [SerializeField] private UnityEngine.UI.Button closeButton;

        [Header("SETTINGS")]
        [SerializeField] private MusicSlider musicSlider;
        [SerializeField] private FXSlider fxSlider;

        private void Start()
        {
            musicSlider.LoadMusicVolume();
            fxSlider.LoadFXVolume();
            closeButton.onClick.AddListener(HideSettings);
        }

        public void AppearSettings()
        {
            this.gameObject.SetActive(true);
        }

        public void HideSettings()
        {
            this.gameObject.SetActive(false);
        }
    }
}
