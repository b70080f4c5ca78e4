/*
 * Tracks which of the level's words remain and which have been collected. Initialize must run
 * before collection starts: it copies the given words, clears the acquired list and updates the
 * HUD count. Each invocation of the static WordAquired delegate moves one random remaining word to
 * the acquired list and returns it. JumpGame.AllWordsAquired is signalled when the last word is
 * taken.
 */
using StoryGame.Management;
using System.Collections.Generic;
using UnityEngine;

namespace Jump.Words
{
    public class WordsPool : MonoBehaviour
    {
        #region COMPONENTS
        [Header("WORDS")]
        [SerializeField]
        private List<GameWord> missingWords;

        [SerializeField]
        private List<string> aquiredWords;

        /// <summary>
        /// This static delegate is shared by every pool; the pool subscribes in Start and
        /// unsubscribes in OnDestroy.
        /// </summary>
        public static SpecialDelegates.VoidDelegate_GameWord WordAquired;
        #endregion

        #region MAIN METHODS

        public void Initialize(GameWord[] gameWords)
        {
            print("GAME WORDS: " + gameWords.Length);

            missingWords = new List<GameWord>(gameWords);
            aquiredWords = new List<string>();

            Interface.HUD.LoadRemainingWords(missingWords.Count);
        }

        private void Start()
        {
            WordAquired += AquireWord;
        }

        private void OnDestroy()
        {
            WordAquired -= AquireWord;
        }

        #endregion MAIN METHODS

        private GameWord AquireWord ()
        {
            // The integer overload of Random.Range excludes the maximum, so with 3 words left the
            // index is 0, 1 or 2.
            int index = Random.Range(0,missingWords.Count);

            GameWord newWord = missingWords[index];

            missingWords.RemoveAt(index);
            aquiredWords.Add(newWord.word);

            //All words were aquired
            if(missingWords.Count == 0)
            {
                JumpGame.AllWordsAquired();
            }

            return newWord;
        }
    }
}
