/*
 * Holds story content authored as text: each Line carries its sentence, a dash-separated pool of
 * candidate words, a comma-separated pool of monster numbers and a range for how many words to
 * pick. Story, Segment and Line nest, and ChooseGameWords walks down that chain. For each line it
 * draws a random number of distinct words from the pool and pairs each with a random monster,
 * tagged with the line's index within its segment. Story also turns game words into sphere words
 * one for one.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace StoryGame.Data
{
    [Serializable]
    public class Line
    {
        [SerializeField] public string text = " Lorem ipsum dolor sit, amet.";
        [SerializeField] public string gameWordsPool = "ipsum-amet";
        [SerializeField] public string monsterPool = "1,1,2,2";
        [SerializeField] public int minPlayableWords = 1;
        [SerializeField] public int maxPlayableWords = 2;

        public List<string> Words
        {
            // Splits on single spaces only, so a double space yields an empty entry, and a new
            // list is built on every read.
            get { return new List<string>((text.Split(new char[] { ' ' }))); }
        }
        public List<string> GameWords
        {
            // Splits the pool on '-', as the story format writes it.
            get { return new List<string>((gameWordsPool.Split(new char[] { '-' }))); }
        }
        public List<int> MonsterPool
        {
            // int.Parse throws on any entry that is not an integer, including a blank one left by
            // an empty pool or a trailing comma.
            get
            {
                List<int> parsedMonsterPool = new List<int>();
                foreach (string monster in monsterPool.Split(new char[] { ',' }))
                {
                    parsedMonsterPool.Add(int.Parse(monster));
                }
                return parsedMonsterPool;
            }
        }

        public List<Management.GameWord> ChooseGameWords(int line)
        {
            List<string> gameWordsPool = GameWords;
            List<Management.GameWord> choosenGameWords = new List<Management.GameWord>();

            // The integer Random.Range excludes its upper bound, hence the + 1, so the defaults 1
            // and 2 give either 1 or 2 words.
            int playableWords = UnityEngine.Random.Range(minPlayableWords, maxPlayableWords + 1);
            for (int i = 0; i < playableWords; i++)
            {
                // Each drawn word is removed from the copy, so a line never repeats a word, and
                // the pool must hold at least maxPlayableWords entries or indexing the emptied
                // list throws.
                int random = UnityEngine.Random.Range(0, gameWordsPool.Count);
                string word = gameWordsPool[random];
                gameWordsPool.RemoveAt(random);

                // The monster pool is reparsed on every pick and is not consumed, so several words
                // on a line can get the same monster.
                int[] monsterPool = MonsterPool.ToArray();

                choosenGameWords.Add(new Management.GameWord(line, word, monsterPool[UnityEngine.Random.Range(0, monsterPool.Length)]));
            }
            return choosenGameWords;
        }
    }

    [Serializable]
    public class Segment
    {
        [SerializeField] public List<Line> lines;
        [SerializeField] public string obstacleBoard;
        [SerializeField] public int startLevel, finalLevel;
        [SerializeField] public int spheresPerGrab = 2;
        [SerializeField] public int spheresPerMonster = 2;
        [SerializeField] public int maxSpheresInStory = 8;

        public List<Management.GameWord> ChooseGameWords()
        {
            List<Management.GameWord> choosenGameWords = new List<Management.GameWord>();
            for (int i = 0; i < lines.Count; i++)
            {
                // The index i is the line's position within this segment, and each GameWord keeps
                // it to record which line it came from.
                choosenGameWords.AddRange(lines[i].ChooseGameWords(i));
            }
            return choosenGameWords;
        }
    }

    [CreateAssetMenu(fileName = "New Story", menuName = "Calronix/Story")]
    public class Story : ScriptableObject
    {
        [SerializeField] public string name;
        [SerializeField] public string storyName;
        [SerializeField] public Sprite sprite;
        [SerializeField] public List<Segment> segments;
        [SerializeField] public int background;
        [SerializeField] public bool finished;

        public List<Management.GameWord> ChooseGameWords(int segment)
        {
            List<Management.GameWord> choosenGameWords = new List<Management.GameWord>();
            choosenGameWords.AddRange(segments[segment].ChooseGameWords());
            return choosenGameWords;
        }

        public List<Management.SphereWord> ConvertGameToSphereWords(Management.GameWord[] gameWords)
        {
            List<Management.SphereWord> sphereWords = new List<Management.SphereWord>();
            for (int i = 0; i < gameWords.Length; i++)
            {
                // Only the word text carries over; the line and monster are dropped.
                sphereWords.Add(new Management.SphereWord(gameWords[i].word));
            }
            return sphereWords;
        }

        public void SetBackground(int background)
        {
            this.background = background;
        }
    }
}
