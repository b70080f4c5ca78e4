/*
 * Builds a preview of a segment's text across fixed row transforms, roughly centered by line
 * count. It clears the previous preview first. Until the segment has a saved result above zero
 * stars, one randomly picked game word per line is drawn hidden, with a random monster prefab
 * placed over its slot. Once the segment is completed, every word shows as plain text.
 */
using UnityEngine;
using Utilities.Extensions;
using StoryGame.Data;
using StoryGame.Management;
using StoryGame.Game_Board;

namespace Interfaces.V2
{
    public class SegmentPreview : MonoBehaviour
    {
        #region FIELDS

        [Header("PARTS")]
        [SerializeField] private RectTransform[] lines;

        [Header("WORDS")]
        [SerializeField] private SegmentWord wordPrefab;
        [SerializeField] private Color wordColor;
        [SerializeField] private float wordSpacing;

        [Header("MONSTERS")]
        [SerializeField] private GameObject[] monsterPrefabs;
        #endregion

        #region METHODS

        public void LoadPreview(Story story, int segment, StorySaveState saveState)
        {
            EraseAllElements();

            Segment storySegment = story.segments[segment];

            // The segment counts as completed only when a saved entry exists for it and holds more
            // than zero stars.
            bool segmentCompleted = saveState != null && segment < saveState.stars.Count && saveState.stars[segment] > 0;

            int index = 0;
            // The starting row depends on the line count: 1 or 2 lines start at row 2, 3 to 5
            // lines at row 1, and 6 lines at row 0. Any other count starts at row 0. For example,
            // 3 lines fill rows 1 to 3, and 2 lines fill rows 2 and 3.
            switch (storySegment.lines.Count)
            {
                case 1:
                    index = 2;
                    break;
                case 2:
                    index = 2;
                    break;
                case 3:
                    index = 1;
                    break;
                case 4:
                    index = 1;
                    break;
                case 5:
                    index = 1;
                    break;
                case 6:
                    index = 0;
                    break;
            }

            int line = index;
            for (int i = 0; i < storySegment.lines.Count; i++)
            {
                // Each line gets its own game words, looked up from the save state by segment and
                // line index.
                LoadLine(line, storySegment.lines[i].Words.ToArray(), saveState.GetLineGameWords(segment, i), segmentCompleted);
                line++;
            }
        }

        #region ERASE

        private void EraseAllElements()
        {
            for (int i = 0; i < lines.Length; i++)
            {
                Transform[] children = lines[i].gameObject.GetComponentsInChildren<Transform>();   //Get all the children including itself
                for (int child = 1; child < children.Length; child++)//Skip 0 to avoid delete itself.
                {
                    // Destroy is deferred until the end of the frame, so descendants of a row
                    // already queued for destruction are just queued again.
                    Destroy(children[child].gameObject);
                }
            }
        }

        #endregion

        #region LINE

        private void LoadLine(int line, string[] words, string[] gameWords, bool segmentCompleted)
        {
            float wordX = 0.0f;

            // Lines that are empty, start with an empty word or start with "..." are left blank,
            // but the caller still moves to the next row.
            if (words.Length == 0
                || words[0].Length == 0
                || words[0] == "...")
            {
                return;
            }

            for (int i = 0; i < words.Length; i++)
            {
                Vector2 localWordPosition = Vector2.right * wordX;

                SegmentWord word = Instantiate(wordPrefab, lines[line].position, Quaternion.identity, lines[line]);

                word.ChangeColor(wordColor);
                // The word is positioned through anchoredPosition, relative to its row, and not
                // through world space.
                word.gameObject.GetComponent<RectTransform>().anchoredPosition = localWordPosition;

                // On the first pass this picks one game word at random. After that the array holds
                // only that word, so every later word on the line is compared against the same
                // choice.
                gameWords = new string[] { gameWords[UnityEngine.Random.Range(0, gameWords.Length)] };

                float size;

                // If not contained
                if (ContainsGameWord(words[i], gameWords) == false)
                {
                    size = word.Initialize(words[i]);
                }
                else
                {
                    if (segmentCompleted == true)
                    {
                        size = word.Initialize(words[i]);
                    }
                    else
                    {
                        // The hidden word's slot gets one extra spacing added to its width.
                        size = word.Initialize(words[i], true) + wordSpacing;

                        // The monster is centered in the hidden word's slot. With wordX of 100, a
                        // width of 40 and a spacing of 10, size is 50, the monster sits at 125 and
                        // the next word starts at 160.
                        Vector3 offset = localWordPosition + Vector2.right * size * 0.5f;

                        GameObject monster = Instantiate(monsterPrefabs[UnityEngine.Random.Range(0, monsterPrefabs.Length)], lines[line].position, Quaternion.identity, lines[line]);
                        monster.gameObject.GetComponent<RectTransform>().anchoredPosition = offset;
                    }
                }

                wordX += size + wordSpacing;
            }
        }

        /// <summary>
        /// Uses exact string equality, so case and punctuation must match for a word to count as a
        /// game word.
        /// </summary>
        private bool ContainsGameWord(string word, string[] gameWords)
        {
            foreach(var gw in gameWords)
            {
                if (gw == word)
                    return true;
            }

            return false;
        }

        #endregion

        #endregion
    }
}
