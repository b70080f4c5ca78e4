/*
 * Wraps one public string in a class marked serializable; the constructor stores it unchanged.
 */
using System;

namespace StoryGame.Management
{
    [Serializable]
    public class SphereWord
    {
        public string word;

        public SphereWord(string word)
        {
            this.word = word;
        }
    }
}
