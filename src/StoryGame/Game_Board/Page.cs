/*
 * Lays out a story segment as Word objects along the page's line anchors, and places a
 * StoryMonster over each word that matches a GameWord on the same line. LoadSegment destroys the
 * previous words and monsters first, then lays out every line whose text is not "...". Within a
 * line, words go left to right, each shifted by the widths that Word.Initialize returns plus
 * wordSpacing. SetWordColor has to be called before loading for new words to get that colour.
 */
using System.Collections.Generic;
using UnityEngine;
using StoryGame.Management;
using Utilities.Inspector;
using StoryGame.Data;

namespace StoryGame.Game_Board
{
    public class Page : MonoBehaviour
    {
        [Header("PAGE PARTS")]
        [SerializeField] private Transform[] lines;
        
        [Header("PREFABS")]
        [SerializeField] private Word wordPrefab;
        [SerializeField] private StoryMonster[] monsterPrefabs;

        [Header("TWEAKS")]
        [SerializeField] private float wordSpacing;
        /// <summary>
        /// Set through SetWordColor and applied to words as they are created; words already on the
        /// page keep their colour.
        /// </summary>
        [ReadOnly][SerializeField] private Color wordColor;

        private List<Word> wordsCreated = new List<Word>();
        private List<StoryMonster> monstersCreated = new List<StoryMonster>();
        

        public void LoadSegment(Segment segment, GameWord[] gameWords, PositionedWord[] positionedWords)
        {
            ErasePreviousWords();
            ErasePreviousMonsters();

            for(int i = 0; i < segment.lines.Count; i++)
            {
                // Segment line i is drawn on lines[i], so lines needs an anchor for every segment
                // line, including the skipped ones.
                if(segment.lines[i].text != "...")
                {
                    LoadLine(i, segment.lines[i].Words.ToArray(), gameWords);
                }
            }
        }

        public void LoadLine(int line, string[] words, GameWord[] gameWords)
        {
            float acummulatedX = 0.0f;

            for(int i = 0; i < words.Length; i++)
            {
                // An empty entry only adds one gap of wordSpacing and creates no word.
                if(words[i].Length == 0)
                {
                    acummulatedX += wordSpacing;
                }
                else
                {
                    Vector3 position = lines[line].transform.position + Vector3.right * acummulatedX;
                    Word newWord = Instantiate(wordPrefab, position, Quaternion.identity, lines[line]);
                    newWord.ChangeColor(wordColor);
                    wordsCreated.Add(newWord);
                    
                    // Matches by exact text and line index, and the first match wins.
                    GameWord gameWord = ObtainGameWord(words[i], line, gameWords);
                    float width;

                    if(gameWord == null)
                    {
                        width = newWord.Initialize(words[i], false);
                    }
                    else
                    {
                        width = newWord.Initialize(gameWord, true);

                        // Centres the monster on the word: a word starting at x = 3 with width 2
                        // gets its monster at x = 4.
                        Vector3 monsterPosition = position + Vector3.right * (width/2);
                        // gameWord.monster is used as an index into monsterPrefabs.
                        StoryMonster newMonster = Instantiate(monsterPrefabs[gameWord.monster], monsterPosition, Quaternion.identity, lines[line]);
                        newMonster.Initialize(gameWord, newWord);
                        monstersCreated.Add(newMonster);
                    }

                    // With wordSpacing 0.5, a word of width 2 starting at 0 makes the next word
                    // start at 2.5.
                    acummulatedX += width + wordSpacing;
                }
            }
        }

        private GameWord ObtainGameWord(string word, int line, GameWord[] gameWords)
        {
            foreach(GameWord gameWord in gameWords)
            {
                if(gameWord.word == word && gameWord.line == line)
                {
                    return gameWord;
                }
            }

            return null;
        }

        public void SetWordColor(Color color)
        {
            wordColor = color;
        }

        private void ErasePreviousWords()
        {
            for(int i = 0; i < wordsCreated.Count; i++)
            {
                Destroy(wordsCreated[i].gameObject);
            }
            wordsCreated.Clear();
        }

        private void ErasePreviousMonsters()
        {
            for(int i = 0; i < monstersCreated.Count; i++)
            {
                // Monsters destroyed elsewhere compare equal to null in Unity and are skipped
                // here.
                if(monstersCreated[i] != null)
                {
                    Destroy(monstersCreated[i].gameObject);
                }
            }
            monstersCreated.Clear();
        }
    }
}
