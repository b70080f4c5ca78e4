/*
 * Opens the settings screen from a button: the click listener registered in Awake plays the
 * generic button and page-change sounds, shows the settings interface, then turns the title
 * interface forward one page.
 */
using UnityEngine;
using UnityEngine.UI;
using Audio;

namespace Interfaces.Settings
{
    public class SettingsButton : MonoBehaviour
    {
        [Header("SETTINGS")]
        [SerializeField] private SettingsInterface settingsInterface;
        [SerializeField] private Button settingsButton;
        
        private void Awake()
        {
            settingsButton.onClick.AddListener(AppearSettings);
        }

        private void AppearSettings()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChangePage);

            settingsInterface.Appear();
            settingsInterface.titleInterface.NextPage();
        }
    }
}
