/*
 * Opens the store on a button click registered in Awake: it shows the store interface, then turns
 * the store's title interface forward one page, with no sound played.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Interfaces.Store
{
    public class StoreButton : MonoBehaviour
    {
        [Header("SETTINGS")]
        [SerializeField] private StoreInterface storeInterface;
        [SerializeField] private Button storeButton;
        
        private void Awake()
        {
            storeButton.onClick.AddListener(AppearStore);
        }

        private void AppearStore()
        {
            storeInterface.Appear();
            storeInterface.titleInterface.NextPage();
        }
    }
}
