/*
 * Story selection page opened from the title screen. Appear only activates it. Its return button
 * plays two interface sounds and asks the title interface to go back a page, deactivating this
 * page in the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Audio;

namespace Interfaces.Stories
{
    public class StoriesInterface : MonoBehaviour
    {
        #region FIELDS
        [SerializeField] private RectTransform mainContainer;
        [SerializeField] private Button returnButton;

        [Header("INTERFACES")]
        [SerializeField] private Interfaces.Book.BookInterface book;
        [SerializeField] public TitleInterface titleInterface;
        #endregion
        #region FIELDS
        [Header("MOVEMENT")]
        [SerializeField] private float transitionTime = 0.4f; 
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
            gameObject.SetActive(true);
        }
        public void Dissapear()
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.GenericButton);
            AudioPool.Instance.PlayInterface(Audio.Interfaces.ChangePage);

            // The page stays active until the callback passed to PreviousPage deactivates it.
            titleInterface.PreviousPage(() => {
                gameObject.SetActive(false);
            });
        }
        #endregion
    } 
}
