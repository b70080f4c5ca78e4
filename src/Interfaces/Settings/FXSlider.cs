/*
 * Binds the sound-effects slider to AudioManager. The slider's range is AudioManager's maximum,
 * and each change sets the sound volume. The icon shows the mute sprite at 0 and the other sprite
 * above it. LoadFXVolume pulls the stored volume into the slider when the settings page opens.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Interfaces.Settings
{
    public class FXSlider : MonoBehaviour
    {
        Slider slider;
        #region FIELDS
        [Header("IMAGE")]
        [SerializeField] private Image image;

        [Header("SPRITES")]
        [SerializeField] private Sprite notMuteSprite;
        [SerializeField] private Sprite muteSprite;
        #endregion

        #region VIRTUAL_METHODS
        void Awake()
        {
            if (slider == null)
            {
                slider = GetComponentInChildren<Slider>();
            }
            slider.maxValue = AudioManager.MaxSoundVolume;
            slider.onValueChanged.AddListener(SetFXVolume);
        }
        #endregion
        #region CUSTOM_METHODS
        /// <summary>
        /// A negative value leaves the icon unchanged, and a sprite is assigned only when it
        /// differs from the current one.
        /// </summary>
        private void SetFXVolume(float newValue)
        {
            if (newValue == 0 && image.sprite != muteSprite)
            {
                image.sprite = muteSprite;
            }
            if (newValue > 0 && image.sprite != notMuteSprite)
            {
                image.sprite = notMuteSprite;
            }
            AudioManager.SetSoundVolume(newValue);
        }
        public void LoadFXVolume()
        {
            if (slider == null)
            {
                // The true argument includes inactive children, because SettingsInterface calls
                // this before it activates its page.
                slider = GetComponentInChildren<Slider>(true);
            }
            // Awake may not have run yet: the range is set before the value, and the icon follows
            // the value without waiting for the listener.
            slider.maxValue = AudioManager.MaxSoundVolume;
            slider.value = AudioManager.SoundVolume;
            SetFXVolume(slider.value);
        }
        #endregion
    }
}
