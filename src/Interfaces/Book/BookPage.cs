/*
 * Lays out a segment's text as instantiated Word objects: one row transform per line, with words
 * placed left to right. It keeps every instance it creates so the next segment can clear the
 * previous one. The text color comes from the value last passed to SetWordColor.
 */
using System.Collections.Generic;
using UnityEngine;
using StoryGame.Data;
using StoryGame.Game_Board;

using Utilities.Inspector;

namespace Interfaces.Book
{
    public class BookPage : MonoBehaviour
    {
        #region FIELD

        [Header("PAGE PARTS")]
        [SerializeField] private Transform[] lines;

        [Header("PREFABS")]
        [SerializeField] private Word wordPrefab;

        [Header("TWEAKS")]
        [SerializeField] private float wordSpacing;

        [ReadOnly] [SerializeField] private Color wordColor;

        /// <summary>
        /// Holds every Word this page instantiated. EraseAllWords relies on it, because Word
        /// objects are found through this list and not by searching the children.
        /// </summary>
        private List<Word> wordsCreated = new List<Word>();

        #endregion //FIELDS

        #region METHODS

        /// <summary>
        /// Line i of the segment goes to row i of lines, so the lines array needs at least as many
        /// rows as the longest segment has lines.
        /// </summary>
        public void LoadSegment(Segment segment)
        {
            EraseAllWords();

            for (int i = 0; i < segment.lines.Count; i++)
            {
                LoadLine(i, segment.lines[i].Words.ToArray());
            }
        }

        public void LoadLine(int line, string[] words)
        {
            // Words are placed at the row's world position plus a running x offset. With widths 40
            // and 30 and a spacing of 10, the words start at 0, 50 and 90.
            float wordX = 0.0f;

            for (int i = 0; i < words.Length; i++)
            {
                Vector3 linePosition = lines[line].transform.position + Vector3.right * wordX;
                Word word = Instantiate(wordPrefab, linePosition, Quaternion.identity, lines[line]);
                wordsCreated.Add(word);
                float size = word.Initialize(words[i]);
                // The color is read when each word is created. SetWordColor affects only words
                // created after it is called, and existing words keep their color.
                word.ChangeColor(wordColor);

                wordX += size + wordSpacing;
            }
        }

        public void SetWordColor(Color color)
        {
            wordColor = color;
        }

        public void EraseAllWords()
        {
            for (int i = 0; i < wordsCreated.Count; i++)
            {
                Destroy(wordsCreated[i].gameObject);
            }

            // The list is emptied after the destroy calls so later erases never touch the same,
            // already destroyed objects again.
            wordsCreated.Clear();
        }
        #endregion // METHODS
    }
}
