/*
 * Empty MonoBehaviour base class that BlackHole and Mine derive from.
 */
using UnityEngine;

namespace StoryGame.Game_Board
{
    public class Obstacle : MonoBehaviour
    {
        
    }
}
