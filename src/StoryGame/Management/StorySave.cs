/*
 * Keeps a single in-memory save of the story being played and writes it through FilesManager to a
 * file named after the story with a .story extension after each change. StorySave's static methods
 * change the shared StorySaveState and then store it. Game events (spheres destroyed, eaten or
 * gained, monsters killed) shrink or grow its word arrays and call StoryManager.ChooseButton when
 * the spheres run out, or for a kill, the game words. LoadStoryState or SaveStoryState(story) has
 * to run first, since the other methods dereference the shared state. StorySaveState rebuilds a
 * segment's words from the story asset and computes the overall star rating.
 */
using System.Linq;
using System;
using UnityEngine;
using Utilities.Files;
using Utilities.Extensions;
using System.Collections.Generic;

namespace StoryGame.Management
{
    public class StorySave
    {
        public const string saveBasePath = "/Saves";

        /// <summary>
        /// Null until a load or a story-based save sets it, and every mutator below assumes it is
        /// set.
        /// </summary>
        static StorySaveState saveState = null;

        public static StorySaveState SaveState { get { return saveState; } }

        /// <summary>
        /// A segment counts as complete once MonsterKilled has removed every game word.
        /// </summary>
        public static bool SegmentCompleted { get { return saveState.gameWords.Length == 0; } }



        /// <summary>
        /// Starts the story over from segment 0 and overwrites any file already stored under its
        /// name.
        /// </summary>
        public static void SaveStoryState(Data.Story story)
        {
            FilesManager.StoreFile(saveBasePath, story.name + ".story", saveState = new StorySaveState(story));
        }
        /// <summary>
        /// currentStory holds the story's name, so this writes to the same file LoadStoryState
        /// reads, and it does nothing before any state exists.
        /// </summary>
        public static void SaveStoryState()
        {
            if (saveState != null)
            {
                FilesManager.StoreFile(saveBasePath, saveState.currentStory + ".story", saveState);
                Debug.Log(saveState.currentStory + " saved.");
            }
        }
        public static StorySaveState LoadStoryState(Data.Story story, int segment)
        {
            saveState = FilesManager.LoadFile(saveBasePath, story.name + ".story") as StorySaveState;

            if (saveState == null)
            {
                saveState = new StorySaveState(story);
                SaveStoryState();

                Debug.Log("Created " + saveState.currentStory);
            }
            else
            {
                // Reloading the saved segment discards its stored words, spheres and positions and
                // draws a fresh set.
                saveState.LoadSegment();
                SaveStoryState();
                Debug.Log("Loaded " + saveState.currentStory);
            }

            // ForceSegment clamps the index and reloads that segment, so words are drawn again
            // even for an existing save, and this forced segment is not written to disk until the
            // next save.
            SaveState.ForceSegment(segment);
            return saveState;
        }

        public static StorySaveState GetStoryState(Data.Story story)
        {
            // An existing file is read without touching the shared state; only a missing file
            // falls back to LoadStoryState, which replaces the shared state and saves it at
            // segment 0.
            StorySaveState state = FilesManager.LoadFile(saveBasePath, story.name + ".story") as StorySaveState;
            if (state == null) state = LoadStoryState(story, 0);
            return state;
        }

        public static void CompleteStory()
        {
            saveState.storyCompleted = true;
            SaveStoryState();
            Debug.Log("GAME COMPLETED");
        }

        public static void JumpGameBegin()
        {
            saveState.jumpGame = true;
            SaveStoryState();
            Debug.Log("UPDATED - Jump Game BEGIN");
            Debug.Log(StorySave.SaveState.currentStory + " / Jump is enabled: " + SaveState.jumpGame);
        }
        public static void JumpGameEnded()
        {
            saveState.jumpGame = false;
            SaveStoryState();
            Debug.Log("UPDATED - Jump Game ENDED");
            Debug.Log(StorySave.SaveState.currentStory + " / Jump is enabled: " + SaveState.jumpGame);
        }

        public static void UpdateCurrentSegment(int segment) // USER TRANSITION
        {
            saveState.currentSegment = segment;
            SaveState.LoadSegment();
            SaveStoryState();
            Debug.Log("UPDATED - segment: " + segment);
        }
        public static void SetBackground(int backgroundIndex)
        {
            saveState.backgroundIndex = backgroundIndex;
            // The index is also written into the story asset, so code reading Story.background
            // sees the same choice.
            StoryDatabase.GetStory(saveState.currentStory).background = backgroundIndex;
            SaveStoryState();
            Debug.Log("UPDATED - Background: " + backgroundIndex);
        }

        public static void SphereDestroyed(SphereWord sphereWord)
        {
            RemoveSphereWord(sphereWord);
            SaveStoryState();
            Debug.Log("UPDATED - Destroyed sphere: " + sphereWord.word + " / " + saveState.sphereWords.Length + " spheres left");
            if (saveState.sphereWords.Length == 0)
            {
                StoryManager.Instance.ChooseButton();
            }
        }
        public static void SphereEaten(SphereWord sphereWord)
        {
            RemoveSphereWord(sphereWord);
            SaveStoryState();
            Debug.Log("UPDATED - Eaten sphere: " + sphereWord.word + " / " + saveState.sphereWords.Length + " spheres left");
            if (saveState.sphereWords.Length == 0)
            {
                StoryManager.Instance.ChooseButton();
            }
        } 

        public static void MonsterKilled(GameWord gameWord, SphereWord sphereWord)
        {
            RemoveSphereWord(sphereWord);
            RemoveGameWord(gameWord);
            // The defeated word is recorded with its line number as a positioned word.
            AddPositionedWord(new PositionedWord(gameWord.line, gameWord.word));
            SaveStoryState();
            Debug.Log("UPDATED - Monster killed: " + gameWord.monster + " with \"" + sphereWord.word + "\" / " + saveState.sphereWords.Length + " spheres left");
            // Unlike the two sphere events, a kill also triggers ChooseButton when no game words
            // remain, even if spheres are left.
            if (saveState.sphereWords.Length == 0 || saveState.gameWords.Length == 0)
            {
                StoryManager.Instance.ChooseButton();
            }
        }
        public static void SphereAquired(GameWord gameWord)
        {
            AddSphereWord(new SphereWord(gameWord.word));
            SaveStoryState();
            Debug.Log("UPDATED - Aquired sphere: " + gameWord.word);
        }

        public static int SetSegmentStars(int segment, int tries)
        {
            // One try gives 3 stars, two or three tries give 2, and four or more give 1.
            int star = tries == 1 ? 3 : tries <= 3 ? 2 : 1;

            // A missing or empty record is seeded with a 3 for each earlier segment, so finishing
            // segment 2 first gives [3, 3] before the new score is appended.
            if (saveState.stars == null || saveState.stars.Count == 0)
            {
                saveState.stars = new List<int>();
                for (int i = 0; i < segment; i++) saveState.stars.Add(3);
            }

            // Segments between the record and this one are assumed perfect too, so the value
            // lands at its own index.
            while (saveState.stars.Count < segment) saveState.stars.Add(3);
            if (segment >= saveState.stars.Count)
            {
                saveState.stars.Add(star);
            }
            else
            {
                // A replay keeps the better score, so a 1 after a 3 leaves 3.
                saveState.stars[segment] = star > saveState.stars[segment] ? star : saveState.stars[segment];
            }

            string starsList = "STAR LIST: ";
            for (int p = 0; p < saveState.stars.Count; p++) starsList += "|" + saveState.stars[p];
            Debug.Log(starsList);

            SaveStoryState();
            return star;
        }



        static void AddSphereWord(SphereWord sphereWord)
        {
            // The fields are arrays, so each change copies into a list and stores a newly
            // allocated array.
            List<SphereWord> sphereWords = new List<SphereWord>(saveState.sphereWords);
            sphereWords.Add(sphereWord);
            saveState.sphereWords = sphereWords.ToArray();
        }
        static void RemoveSphereWord(SphereWord sphereWord)
        {
            List<SphereWord> sphereWords = new List<SphereWord>(saveState.sphereWords);
            // List.Remove drops only the first matching entry.
            sphereWords.Remove(sphereWord);
            saveState.sphereWords = sphereWords.ToArray();
        }
        static void RemoveGameWord(GameWord gameWord)
        {
            List<GameWord> gameWords = new List<GameWord>(saveState.gameWords);
            gameWords.Remove(gameWord);
            saveState.gameWords = gameWords.ToArray();
        }
        static void AddPositionedWord(PositionedWord positionedWord)
        {
            List<PositionedWord> positionedWords = new List<PositionedWord>(saveState.positionedWords);
            positionedWords.Add(positionedWord);
            saveState.positionedWords = positionedWords.ToArray();
        }
    }

    [Serializable]
    public class StorySaveState
    {
        public string currentStory;
        public int currentSegment;

        /// <summary>
        /// Game words still to be matched, words already placed in the sentence, and spheres
        /// currently available.
        /// </summary>
        public GameWord[] gameWords;
        public PositionedWord[] positionedWords;
        public SphereWord[] sphereWords;

        public int backgroundIndex;

        public int currentSegmentStartLevel, currentSegmentFinalLevel;

        public bool jumpGame;

        public List<int> stars;

        public bool storyCompleted;

        public StorySaveState(Data.Story story)
        {
            this.currentStory = story.name;
            this.currentSegment = 0;
            this.gameWords = story.ChooseGameWords(currentSegment).ToArray();
            this.positionedWords = new PositionedWord[0];
            this.sphereWords = new SphereWord[0];
            // Stays -1 until SetBackground stores a choice.
            this.backgroundIndex = -1;
            this.currentSegmentStartLevel = story.segments[currentSegment].startLevel;
            this.currentSegmentFinalLevel = story.segments[currentSegment].finalLevel;
            this.jumpGame = true;
            this.stars = new List<int>();
            this.storyCompleted = false;
        }


        public SphereWord[] ResizedSphereWords
        {
            get
            {
                List<SphereWord> temporalSphereWords = new List<SphereWord>(sphereWords);

                // Segment settings come from the GameManager's current story, not from
                // StoryDatabase as elsewhere in this class.
                int spheresPerGrab = Game.GameManager.Instance.Story.segments[currentSegment].spheresPerGrab;
                int maxSpheresInStory = Game.GameManager.Instance.Story.segments[currentSegment].maxSpheresInStory;
                // Target size is spheresPerGrab times the current count, capped at
                // maxSpheresInStory: 3 spheres with 2 per grab and a cap of 8 gives 6, and 5
                // spheres gives 10, clamped to 8.
                int maxSpheres = Mathf.Clamp(spheresPerGrab * sphereWords.Length, 0, maxSpheresInStory);

                // Padding duplicates random existing spheres, and a list already over the target
                // is left as is, while an empty list gives a target of 0 and adds nothing.
                while (temporalSphereWords.Count < maxSpheres)
                {
                    temporalSphereWords.Add(sphereWords[UnityEngine.Random.Range(0, sphereWords.Length)]);
                }

                temporalSphereWords.ShuffleList();
                // Reading this property stores the shuffled, padded array back into sphereWords,
                // so each read grows and reorders the spheres.
                return sphereWords = temporalSphereWords.ToArray();
            }
        }

        public string[] GetLineGameWords(int segment, int line)
        {
            // Returns the line's whole authored pool, not the words chosen for this play.
            return StoryDatabase.GetStory(currentStory).segments[segment].lines[line].GameWords.ToArray();
        }

        public int Stars
        {
            get
            {
                int maxSegments = StoryDatabase.GetStory(currentStory).segments.Count;

                float twoStars = 0;
                float threeStars = 0;

                // twoStars ends up counting segments with 2 or more stars: for 4 segments scored
                // [3, 3, 2, 1], threeStars is 2 and twoStars is 3, and 3 / 4 ≥ 0.5 gives 2.
                for (int i = 0; i < stars.Count; i++)
                {
                    if (stars[i] == 2) twoStars++;
                    if (stars[i] == 3) threeStars++;
                }

                twoStars += threeStars;

                // Segments with no entry in the list count as neither 2 nor 3, so 3 stars need
                // every segment recorded at 3.
                if (threeStars == maxSegments) return 3;
                if (twoStars / maxSegments >= 0.5f) return 2;
                return 1;
            }
        }

        public bool ReadyToReset
        {
            // True only on the last segment after CompleteStory has set storyCompleted.
            get { return currentSegment == StoryDatabase.GetStory(currentStory).segments.Count - 1 && storyCompleted; }
        }



        /// <summary>
        /// Draws new words for currentSegment and clears spheres and positions, but does not save,
        /// so callers store the state afterwards.
        /// </summary>
        public void LoadSegment() // CODE TRANSITION
        {
            Debug.Log("SEGMENT LOADED - " + currentSegment);
            Data.Story story = StoryDatabase.GetStory(currentStory);
            this.gameWords = story.ChooseGameWords(currentSegment).ToArray();
            this.positionedWords = new PositionedWord[0];
            this.sphereWords = new SphereWord[0];
            this.currentSegmentStartLevel = story.segments[currentSegment].startLevel;
            this.currentSegmentFinalLevel = story.segments[currentSegment].finalLevel;
            this.jumpGame = true;
        }
        /// <summary>
        /// Clears spheres and positions but keeps the segment and its remaining game words.
        /// </summary>
        public void ResetSpheres() // USER TRANSITION
        {
            this.sphereWords = new SphereWord[0];
            this.positionedWords = new PositionedWord[0];
            this.jumpGame = true;
        }
        public void ReloadSpheres() // CODE TRANSITION
        {
            List<SphereWord> aux = new List<SphereWord>();
            this.positionedWords = new PositionedWord[0];
            // One sphere per remaining game word, then padded and shuffled by ResizedSphereWords,
            // whose getter also assigns sphereWords.
            for (int i = 0; i < gameWords.Length; i++)
            {
                aux.Add(new SphereWord(gameWords[i].word));
            }
            this.sphereWords = aux.ToArray();
            this.sphereWords = ResizedSphereWords;
            this.jumpGame = false;
        }

        public void ForceSegment(int forcedSegment)
        {
            Data.Story story = StoryDatabase.GetStory(currentStory);
            // Out-of-range values are clamped, so 7 with 5 segments loads segment 4 and a negative
            // value loads segment 0.
            this.currentSegment = Mathf.Clamp(forcedSegment, 0, story.segments.Count - 1);
            LoadSegment();
        }

        public override string ToString()
        {
            return "Current story: " + currentStory + "\n" +
                "Current segment: " + currentSegment + "\n" +
                "Current game words: " + gameWords.Length + "\n" +
                "Current positioned words: " + positionedWords.Length + "\n" +
                "Current sphere words: " + sphereWords.Length + "\n" +
                "Background index: " + backgroundIndex;
        }
    }


    [Serializable]
    public class GameWord
    {
        public int line;
        public string word;
        public int monster;

        public GameWord(int line, string word, int monster)
        {
            this.line = line;
            this.word = word;
            this.monster = monster;
        }
    }
    [Serializable]
    public class PositionedWord
    {
        public int line;
        public string word;

        public PositionedWord(int line, string word)
        {
            this.line = line;
            this.word = word;
        }
    }
}
