/*
 * Singleton that links the tutorial pieces. JumpTutorial and StoryTutorial fill in its fields when
 * they wake, and GameManager calls TutorialFinished when a tutorial story ends, storing two
 * completion flags through PlayerPrefsX.
 */
using Utilities.Inspector;
using UnityEngine;

namespace Game.Tutorial
{
    public class TutorialManager : MonoBehaviour
    {
        /* VARIABLES */
        private static TutorialManager instance;

        [Header("TUTORIALS")]
        [ReadOnly] [SerializeField] public JumpTutorial jumpTutorial;
        [ReadOnly] [SerializeField] public StoryTutorial storyTutorial;

        /* PROPERTIES */
        public static TutorialManager Instance
        {
            get { return instance; }
        }

        /* METHODS */

        void Awake()
        {
            instance = this;
        }

        public void TutorialFinished()
        {
            // "StoryTutorialCrystals" is written only when it is not already true, so it ends true
            // either way; "Tutorial" is written on every call.
            if (!PlayerPrefsX.GetBool("StoryTutorialCrystals", false))
            {
                PlayerPrefsX.SetBool("StoryTutorialCrystals", true);
            }
            PlayerPrefsX.SetBool("Tutorial", true);
        }
    }
}
