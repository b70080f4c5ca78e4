/*
 * A debug button wipes saved progress and replays the story: it erases the save folder and all
 * PlayerPrefs, then asks GameManager to reset the running game.
 */
using UnityEngine;
using UnityEngine.UI;
using StoryGame.Management;

namespace Game
{
    public class GameDebugEvents : MonoBehaviour
    {
        [Header("BUTTONS")]
        [SerializeField] private Button resetStoryButton;

        //METHODS
        void Awake()
        {
            resetStoryButton.onClick.AddListener(ResetGame);
        }

        public void ResetGame()
        {
            GameManager.Instance.EraseSaveStateFile();
            PlayerPrefs.DeleteAll();
            GameManager.Instance.ResetGame();
        }
    }//
}
