using System;
using System.IO;
using StoryGame.Data;
using StoryGame.Management;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// Shared fixture helpers: a fresh engine on its own temporary folder, and a story database
    /// filled from the shipped story files the way the host fills it.
    /// </summary>
    public static class TestWorld
    {
        public static string FreshEngine()
        {
            string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            EngineHost.Reset(folder);
            return folder;
        }

        /// <summary>The program as it starts: a fresh engine on a temporary folder, the host's scenes
        /// registered and the boot scene loaded. Returns the folder.</summary>
        public static string StartGame()
        {
            string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Example.Host.Start(folder);
            return folder;
        }

        /// <summary>Carries out host commands (one a line) and returns what they printed.</summary>
        public static string Run(params string[] commands)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                foreach (string command in commands) Example.Host.Execute(command, output);
            }
            finally { Console.SetOut(console); }
            if (EngineHost.Exceptions.Count > 0) throw new Exception("A script threw during the run:\n" + output, EngineHost.Exceptions[0]);
            return output.ToString();
        }

        /// <summary>The story's save file as it is on disk.</summary>
        public static StorySaveState Saved(string story) { return (StorySaveState)Utilities.Files.FilesManager.LoadFile("/Saves", story + ".story"); }

        public static GameObject Find(string path)
        {
            GameObject go = EngineHost.Find(path);
            if (go == null) throw new Exception("no object at " + path);
            return go;
        }

        public static void DeleteFolder(string folder)
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        public static string StoryText(string storyName)
        {
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Stories", storyName + ".txt"));
        }

        /// <summary>
        /// A StoryDatabase with empty lists (as a scene holds it), then each named story created
        /// from its file.
        /// </summary>
        public static StoryDatabase StoryDatabase(params string[] storyNames)
        {
            StoryDatabase database = new GameObject("StoryDatabase").AddComponent<StoryDatabase>();
            EngineHost.SetField(database, "stories", new Story[0]);
            EngineHost.SetField(database, "sprites", new Sprite[0]);

            foreach (string storyName in storyNames)
            {
                CreateStory(database, StoryText(storyName));
            }
            return database;
        }

        public static Story CreateStory(StoryDatabase database, string storyText)
        {
            database.currentStoryFormat = storyText;
            database.CreateStory();
            return StoryGame.Management.StoryDatabase.GetStory(storyText.Substring(1, storyText.IndexOf('/') - 1));
        }
    }
}
