/*
 * Holds references to obstacle boards and picks one for a pool id given as a string. "-1" or any
 * id outside "1" to "6" gives the empty board. "1" to "6" pick uniformly at random from the
 * matching array, and an unassigned or empty array also falls back to the empty board. The
 * tutorial board is returned separately, with no random choice.
 */
using UnityEngine;
using StoryGame.Data;

namespace StoryGame.Game_Board
{
    public class ObstaclesPool : MonoBehaviour
    {
        [Header("DEFAULT BOARD")]
        [SerializeField] private ObstaclesBoard empty;
        [Header("TUTORIAL BOARDS")]
        [SerializeField] private ObstaclesBoard tutorial;
        [Header("OBSTACLES BOARDS")]
        [SerializeField] private ObstaclesBoard[] pool1;
        [SerializeField] private ObstaclesBoard[] pool2;
        [SerializeField] private ObstaclesBoard[] pool3;
        [SerializeField] private ObstaclesBoard[] pool4;
        [SerializeField] private ObstaclesBoard[] pool5;
        [SerializeField] private ObstaclesBoard[] pool6;

        public ObstaclesBoard GetTutorialBoard()
        {
            return tutorial;
        }

        public ObstaclesBoard GetObstacleBoard(string pool)
        {
            if(pool == "-1")
            {
                return empty;
            }
            else
            {
                ObstaclesBoard[] boards;

                switch(pool)
                {
                    case "1":
                        boards = pool1;
                        break;
                    case "2":
                        boards = pool2;
                        break;
                    case "3":
                        boards = pool3;
                        break;
                    case "4":
                        boards = pool4;
                        break;
                    case "5":
                        boards = pool5;
                        break;
                    case "6":
                        boards = pool6;
                        break;
                    default: 
                        // Unknown ids return here, so boards is always assigned by the time the
                        // check below runs.
                        return empty;
                }

                // An array left unset in the Inspector or left with no entries gives the empty
                // board instead of failing on the random index.
                if(boards == null || boards.Length == 0)
                {
                    return empty;
                }
                else
                {
                    // Random.Range excludes its upper bound, so indices 0 to Length - 1 are all
                    // reachable: with three boards it returns 0, 1 or 2.
                    return boards[Random.Range(0, boards.Length)];
                }
            }
        }
    }
}
