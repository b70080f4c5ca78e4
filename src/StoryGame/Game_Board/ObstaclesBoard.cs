/*
 * Sets up one board of obstacles. On Start it may hide all of its active child crystals by a
 * random roll, and ResetMines brings back its exploded mines.
 */
using StoryGame.Collectibles;
using Game.Tutorial;
using UnityEngine;

namespace StoryGame.Game_Board
{
    public class ObstaclesBoard : MonoBehaviour
    {
        [Header("COLLECTIBLES")]
        [SerializeField] [Range(0, 100)] private float crystalsChance = 10.0f;

        private void Start()
        {
            // Crystals are rolled outside the tutorial, or inside it once the "Tutorial"
            // PlayerPrefs flag is true; otherwise they stay as placed.
            if(!Game.GameManager.Instance.PlayingTutorial || (Game.GameManager.Instance.PlayingTutorial && PlayerPrefsX.GetBool("Tutorial", false) == true))
            {
                CrystalAppearanceChance();
            }
        }

        public void ResetMines()
        {
            // The true argument includes inactive children, which is how mines deactivated by
            // Explode are found.
            Mine[] mines = GetComponentsInChildren<Mine>(true);
            foreach (Mine mine in mines)
            {
                mine.Reappear();
            }
        }

        private void CrystalAppearanceChance()
        {
            // Range(0, 101) returns 0 to 100, so with crystalsChance 10 the crystals stay for 11
            // of the 101 values (0 to 10).
            bool setCrystalActive = UnityEngine.Random.Range(0, 101) <= crystalsChance;
            if(!setCrystalActive)
            {
                Crystal[] crystal = GetComponentsInChildren<Crystal>();
                if(crystal != null && crystal.Length > 0)
                {
                    for(int i = 0; i < crystal.Length; i++)
                    {
                        crystal[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
