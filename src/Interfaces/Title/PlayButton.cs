/*
 * Starts the story from the title screen. When the first Button on this object or its children is
 * clicked, it plays the Play and page-change sounds, shows the book's current section, then turns
 * the title page forward.
 */
using UnityEngine;
using UnityEngine.UI;
using Interfaces.V2;
using Audio;

namespace Interfaces.Title
{
    public class PlayButton : MonoBehaviour
    {
        [Header("REFERENCES")]
        [SerializeField] private TitleInterface titleInterface;
        [SerializeField] private BookManager bookManager;

        private Button playButton;
        
        private void Awake()
        {
            playButton = GetComponentInChildren<Button>();
            playButton.onClick.AddListener(GoToStoryInterface);
        }

        private void GoToStoryInterface()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.Play);
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChangePage);
            bookManager.AppearCurrentSection();
            titleInterface.NextPage();
        }
    }
}
