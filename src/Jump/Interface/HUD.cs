using UnityEngine;
using UnityEngine.UI;
using TMPro;
using StoryGame.Data;
using Utilities.Transitions;
using StoryGame.Management;
using Game;

namespace Jump.Interface
{
    /// <summary>
    /// Row of word spheres in the jump HUD, driven through static delegates subscribed in Awake and
    /// removed in OnDestroy. LoadRemainingWords rebuilds the row with a given count, AquiredWord
    /// fills the next sphere in order, and GetNextSphere hands out sphere transforms one by one.
    /// </summary>
    public class HUD : MonoBehaviour
    {
        [Header("SPHERES")]
        [SerializeField] private Transform spheresParent;
        [SerializeField] private SphereHUD sphereHUDPrefab;
        private SphereHUD[] spheres;
        /// <summary>
        /// Index of the next sphere to fill; sphereFollowObject counts the transforms handed out.
        /// LoadSpheres resets both to 0.
        /// </summary>
        private int currentIndex;
        private int sphereFollowObject;

        public static BasicDelegates.StringDelegate AquiredWord;
        public static BasicDelegates.IntDelegate LoadRemainingWords;
        public static BasicDelegates.VoidDelegate_Transform GetNextSphere;
        
        //METHODS
        void Awake()
        {
            AquiredWord += SetWord;
            LoadRemainingWords += LoadSpheres;
            GetNextSphere += NextSphere;
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        private void OnDestroy()
        {
            AquiredWord -= SetWord;
            LoadRemainingWords -= LoadSpheres;
            GetNextSphere -= NextSphere;
        }

        void LoadSpheres(int amount)
        {
            sphereFollowObject = 0;
            currentIndex = 0;
            // Old spheres are destroyed first, so repeated loads do not stack rows.
            if (spheres != null)
            {
                for (int i = 0; i < spheres.Length; i++)
                {
                    Destroy(spheres[i].gameObject);
                }
            }

            spheres = new SphereHUD[amount];
            for (int i = 0; i < amount; i++)
            {
                spheres[i] = Instantiate(sphereHUDPrefab, spheresParent);
            }
        }

        void SetWord(string word)
        {
            // Words fill spheres in call order; a word beyond the loaded count indexes past the
            // array.
            spheres[currentIndex].Obtained(word);
            currentIndex++;
        }

        Transform NextSphere()
        {
            sphereFollowObject++;
            // The clamp keeps returning the last sphere: with 3 spheres, successive calls return
            // spheres 0, 1, 2, 2, and so on.
            return spheres[Mathf.Clamp(sphereFollowObject - 1, 0, spheres.Length - 1)].transform;
        }
    }//
}
