using StoryGame.Data;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace StoryGame.Management
{
    public class StoryDatabase : MonoBehaviour
    {
        private static StoryDatabase instance;

        [Header("STORIES")]
        [SerializeField]
        private Story[] stories;
        [Header("SPRITES")]
        [SerializeField]
        private Sprite[] sprites;

        [HideInInspector]
        public string currentStoryFormat;

        const string baseRoute = "Assets/_MAIN ASSETS/_MODULES/_GAME/STORY/_Stories/_Story/_Prefabs/";

        private void Awake()
        {
            instance = this;
        }

        public static Story GetStory(string name)
        {
            for (int i = 0; i < instance.stories.Length; i++)
            {
                if (instance.stories[i].name == name)
                {
                    return instance.stories[i];
                }
            }
            return null;
        }
        public static Story GetStory(int index)
        {
            return instance.stories.Length > 0 ? instance.stories[index] : null;
        }
        public static Sprite GetSprite(string storyName)
        {
            for (int i = 0; i < instance.sprites.Length; i++)
            {
                if (instance.sprites[i].name.Contains(storyName))
                    return instance.sprites[i];
            }
            return null;
        }
        Sprite GetSpriteLocal(string storyName)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                if (sprites[i].name.Contains(storyName))
                    return sprites[i];
            }
            return null;
        }

        #region MANAGEMENT

        public void CreateStory()
        {
            Story newStory = ScriptableObject.CreateInstance<Story>();
            currentStoryFormat = currentStoryFormat.Substring(1, currentStoryFormat.Length - 2);

            DeformatStory(ref newStory, currentStoryFormat);

            DeleteStory(newStory.name);

            string path = baseRoute + newStory.name + ".asset";
            
#if UNITY_EDITOR
            AssetDatabase.CreateAsset(newStory, path);
            AssetDatabase.SaveAssets();
#endif
            AddToDatabase(newStory);
            Debug.Log("Story created: " + currentStoryFormat);
        }
        public void DeleteStory(string storyName)
        {
            if (storyName.Length>0)
            {
                try
                {
                    string path = baseRoute + storyName + ".asset";
#if UNITY_EDITOR
                    AssetDatabase.DeleteAsset(path);
                    AssetDatabase.SaveAssets();
#endif
                    RemoveFromDatabase(storyName);
                    Debug.Log("Story deleted.");
                }
                catch
                {
                    Debug.Log("Story does not exist");
                }
            }
        }

        void AddToDatabase(Story story)
        {
            List<Story> storiesList = new List<Story>(stories);
            storiesList.Add(story);
            stories = storiesList.ToArray();
        }
        void RemoveFromDatabase(string storyName)
        {
            List<Story> storiesList = new List<Story>(stories);
            for (int i = 0; i < storiesList.Count; i++)
            {
                if(storiesList[i].name == storyName)
                {
                    storiesList.RemoveAt(i);
                    break;
                }
            }
            stories = storiesList.ToArray();
        }

        void DeformatStory(ref Story newStory, string storyFormat)
        {

            string[] parts = System.Text.RegularExpressions.Regex.Split(storyFormat, "\n\n\n");
            string[] naming = parts[0].Split('/');
            newStory.name = naming[0];
            newStory.storyName = naming[1];
            newStory.segments = new List<Segment>();

            newStory.sprite = GetSpriteLocal(newStory.name);

            for (int i = 1; i < parts.Length; i++)
            {

                string[] segmentParts = System.Text.RegularExpressions.Regex.Split(parts[i], "\n\n");

                Segment newSegment = new Segment();

                string[] segmentHeaders = segmentParts[0].Split(',');

                newSegment.obstacleBoard = segmentHeaders[0];
                newSegment.spheresPerMonster = int.Parse(segmentHeaders[1]);
                newSegment.spheresPerGrab = int.Parse(segmentHeaders[2]);
                newSegment.startLevel = int.Parse(segmentHeaders[3]);
                newSegment.finalLevel = int.Parse(segmentHeaders[4]);
                newSegment.maxSpheresInStory = int.Parse(segmentHeaders[5]);

                newSegment.lines = new List<Line>();

                for (int j = 1; j < segmentParts.Length; j++)
                {
                    Line newLine = new Line();

                    string[] lineParts = segmentParts[j].Split('\n');

                    newLine.text = lineParts[0];

                    if (lineParts[1] == "*...")
                    {
                        newLine.gameWordsPool = "...";
                        newLine.monsterPool = "...";
                        newLine.minPlayableWords = 0;
                        newLine.maxPlayableWords = 0;
                    }
                    else
                    {
                        string[] gameWordParts = lineParts[1].Substring(1).Split('|');

                        newLine.gameWordsPool = gameWordParts[0];
                        newLine.monsterPool = gameWordParts[1];
                        newLine.minPlayableWords = gameWordParts[2] == "..." ?  0 : int.Parse(gameWordParts[2]);
                        newLine.maxPlayableWords = gameWordParts[3] == "..." ? 0 : int.Parse(gameWordParts[3]);
                    }

                    newSegment.lines.Add(newLine);
                }

                newStory.segments.Add(newSegment);
            }
        }

        #endregion

    }
}
