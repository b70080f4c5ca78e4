/*
 * Starts the app and holds its saved progress. Awake registers this component as the shared
 * instance, reads the tutorial flag and the crystal count, starts loading the "Game" scene
 * additively and keeps the screen from sleeping. The crystal total is kept both in memory and in
 * PlayerPrefs under "Crystals", and each gain is announced through the static CrystalsAquired
 * delegate. Other components use Instance to reach the EventSystem, so they can block input and
 * turn it back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

using Utilities.Inspector;
using Utilities.Transitions;

using Game;
using Loading;
using Interfaces.V2;


namespace App
{
    public class AppManager : MonoBehaviour
    {
        private static AppManager instance;
        public static AppManager Instance { get { return instance; } }


        [Header("STATES")]


        //Game's states

        [ReadOnly]
        [SerializeField] private bool tutorialFinished = false;
        public bool IsTutorialFinished { get { return tutorialFinished; } }


        /// <summary>
        /// Holds -1 only until LoadStates runs. After that it holds the saved value, which is 0
        /// when the "Crystals" key was never written.
        /// </summary>
        [ReadOnly]
        [SerializeField] int crystals = -1;

        public delegate void crystalsAquired(float crystals);
        public static crystalsAquired CrystalsAquired;



        //Layers

        [Header("UI")]
        [SerializeField] public CanvasGroup mainInterface;
        [SerializeField] public EventSystem eventSystem;


        void Awake()
        {
            // The last AppManager to wake wins, and Instance stays null before any Awake runs.
            instance = this;
            // Saved state is read before the scene load starts, so the values are already set when
            // the additive load finishes on a later frame.
            LoadStates();
            LoadGameScene();
            PersistentSettings();
        }

        void LoadStates()
        {
            //# GAME STATES
            tutorialFinished = PlayerPrefsX.GetBool("Tutorial", false);
            //Global
            crystals = PlayerPrefs.GetInt("Crystals", 0);
        }

        void LoadGameScene()
        {
            SceneManager.LoadSceneAsync("Game", LoadSceneMode.Additive);
        }

        void PersistentSettings()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }



        //# GLOBAL
        //Crystals
        public void AddCrystals(int amount)
        {
            // Subscribers get the increment, not the new total. For example, with 5 stored,
            // AddCrystals(1) sends 1 and then stores 6.
            if (CrystalsAquired != null) CrystalsAquired(amount);

            PlayerPrefs.SetInt("Crystals", crystals += amount);
        }

        public void ClearCrystals()
        {
            // Unlike AddCrystals, this does not invoke CrystalsAquired, so listeners are not told
            // about the reset.
            PlayerPrefs.SetInt("Crystals", 0);
            crystals = 0;
        }

    }
}
