/*
 * Chooses and shows the board background. SetRandomBackground writes index 0 to the save when the
 * saved index is -1, then applies background 0. TypeSets stores the index statically. A sprite
 * whose name contains "Libro" switches on the book renderer, separator, word colour and collider
 * box; any other sprite switches on the other set of renderer, separator, colour and box instead.
 */
using StoryGame.Management;
using UnityEngine;
using Game;
using StoryGame.Game_Board;

namespace StoryGame.Backgrounds
{
    public class Background : MonoBehaviour
    {
        /// <summary>
        /// Static so other code can read which background index was last applied.
        /// </summary>
        public static int backgroundIndex;
        [Header("BACKGROUNDS"), SerializeField] Sprite[] backgrounds;
        [SerializeField] SpriteRenderer iPadBackground;
        [SerializeField] SpriteRenderer bookBackground;

        [Header("SEPARATOR"), SerializeField] GameObject separatorBook;
        [SerializeField] GameObject separatorIpad;
        [Header("ICONS"), SerializeField] GameObject iconsIpad;

        [Header("COLLIDER BOXES"), SerializeField] GameObject iPadBox;
        [SerializeField] GameObject bookBox;

        [Header("PAGE"), SerializeField] Page page;

        [SerializeField] Color colorBook;
        [SerializeField] Color colorIpad;

        public void SetRandomBackground()
        {
            // Only a saved index of -1 is overwritten; any other saved value is left as it is.
            if (StorySave.SaveState.backgroundIndex == -1)
            {

                int bkgId;
                if (GameManager.Instance.isBook)
                {
                    bkgId = 0;
                }
                else
                {
                    bkgId = Random.Range(1, backgrounds.Length);
                }


                StorySave.SetBackground(0); // fixed for now


            }

            TypeSets(0);
        }

        void TypeSets(int backgroundIndex)
        {
            Background.backgroundIndex = backgroundIndex;
            var background = backgrounds[backgroundIndex];

            if (background.name.Contains("Libro"))
            {
                iPadBackground.gameObject.SetActive(false);
                bookBackground.gameObject.SetActive(true);

                bookBackground.sprite = background;

                separatorBook.SetActive(true);
                separatorIpad.SetActive(false);
                // The icons object is turned off in both branches.
                iconsIpad.SetActive(false);

                // The page's word colour is set per background kind from the two serialized
                // colours.
                page.SetWordColor(colorBook);

                // Only one of the two collider boxes is active at a time, matching the visible
                // background.
                bookBox.SetActive(true);
                iPadBox.SetActive(false);
            }

            else
            {
                iPadBackground.gameObject.SetActive(true);
                bookBackground.gameObject.SetActive(false);

                iPadBackground.sprite = background;

                separatorBook.SetActive(false);
                separatorIpad.SetActive(true);
                iconsIpad.SetActive(false);

                page.SetWordColor(colorIpad);

                bookBox.SetActive(false);
                iPadBox.SetActive(true);
            }
        }
    }
}
