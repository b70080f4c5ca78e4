/*
 * Binds the music slider to AudioManager in the same way as the effects slider. The range comes
 * from MaxMusicVolume, and every change sets the music volume and swaps the icon between the mute
 * sprite at 0 and the other sprite above it. LoadMusicVolume copies the stored music volume into
 * the slider when the settings page opens.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Interfaces.Settings
{
    public class MusicSlider : MonoBehaviour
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
            slider.maxValue = AudioManager.MaxMusicVolume;
            slider.onValueChanged.AddListener(SetMusicVolume);
        }
        #endregion
        #region CUSTOM_METHODS
        /// <summary>
        /// Values below zero leave the icon as it is, and the sprite is only reassigned when it
        /// differs.
        /// </summary>
        private void SetMusicVolume(float newValue)
        {
            if (newValue == 0 && image.sprite != muteSprite)
            {
                image.sprite = muteSprite;
            }
            if (newValue > 0 && image.sprite != notMuteSprite)
            {
                image.sprite = notMuteSprite;
            }
            AudioManager.SetMusicVolume(newValue, true);
        }
        public void LoadMusicVolume()
        {
            if (slider == null)
            {
                // Includes inactive children because the settings page is still inactive when
                // LoadSliders runs.
                slider = GetComponentInChildren<Slider>(true);
            }
            // Awake may not have run yet: the range is set before the value, and the icon follows
            // the value without waiting for the listener.
            slider.maxValue = AudioManager.MaxMusicVolume;
            slider.value = AudioManager.MusicVolume;
            SetMusicVolume(slider.value);
        }
        #endregion
    }
}
