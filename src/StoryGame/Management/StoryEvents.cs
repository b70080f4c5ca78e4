/*
 * Sends saved progress back to segment 0 and reloads the Game scene, so the story restarts from
 * its first segment.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StoryGame.Management
{
    public class StoryEvents : MonoBehaviour
    {
        public static void ResetStory()
        {
            StorySave.UpdateCurrentSegment(0);
            ReloadGame();
        }

        static void ReloadGame()
        {
            SceneManager.LoadScene("Game");
        }
    }
}
