/*
 * Store page opened from the title screen. Appear only activates it, and its return button asks
 * the title interface to go back a page, deactivating this page in the callback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Interfaces.Store
{
    public class StoreInterface : MonoBehaviour
    {
        #region FIELDS
        [Header("SETTINGS")]
        [SerializeField] private RectTransform mainContainer;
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
            gameObject.SetActive(true);
        }
        public void Dissapear()
        {
            // Deactivation is left to the callback passed to PreviousPage instead of happening
            // here.
            titleInterface.PreviousPage(() => {
                gameObject.SetActive(false);
            });
        }
        #endregion
    }
}
