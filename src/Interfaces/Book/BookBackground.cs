/*
 * Swaps the book's background sprite by index and, based on the chosen sprite's name, either hides
 * the tablet icons and gives the book's words one color, or shows the icons and gives the words
 * the other color.
 */
using UnityEngine;
using UnityEngine.UI;

using Interfaces.Book;

namespace Interfaces.Book
{
    public class BookBackground : MonoBehaviour
    {
        #region FIELDS

        [Header("BACKGROUNDS")]
        [SerializeField] private Sprite[] backgrounds;
        [SerializeField] private SpriteRenderer backgroundSpriteRenderer;

        [Header("ICONS")]
        [SerializeField] private GameObject iconsIpad;

        [Header("PAGE")]
        [SerializeField] private BookPage bookPage;

        [SerializeField] private Color colorBook;
        [SerializeField] private Color colorIpad;

        #endregion

        #region METHODS

        public void SetBackground(int backgroundIndex)
        {
            // Clamping to the range 1 to Length - 1 means element 0 is never displayed. For
            // example, with 4 sprites an index of 0 becomes 1 and an index of 9 becomes 3.
            backgroundIndex = Mathf.Clamp(backgroundIndex, 1, backgrounds.Length - 1);

            Sprite sprite = backgrounds[backgroundIndex];
            backgroundSpriteRenderer.sprite = sprite;

            // The test matches the sprite's name as a substring, so it is case-sensitive. Any
            // sprite whose name lacks "Libro" gets the tablet look.
            if(sprite.name.Contains("Libro"))
            {
                iconsIpad.SetActive(false);
                bookPage.SetWordColor(colorBook);
            }
            else
            {
                iconsIpad.SetActive(true);
                bookPage.SetWordColor(colorIpad);
            }
        }

        #endregion
    }
}
