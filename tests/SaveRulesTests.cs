/*
 * Checks StorySave's rules against real save files in a fresh engine folder: creating and reading
 * back a .story file, forcing and clamping the segment, star rules per segment and for the whole
 * story, the reset rule, and moving a killed word into the positioned words. The constructor loads
 * four stories so GetStory finds them by name. ReadBack loads the file straight from
 * StorySave.saveBasePath, so assertions made on it check what was written to disk, not the
 * in-memory SaveState.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StoryGame.Data;
using StoryGame.Management;
using UnityEngine;
using Utilities.Files;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The save rules of StorySave and StorySaveState.
    /// </summary>
    [Collection("Engine")]
    public class SaveRulesTests : IDisposable
    {
        readonly string folder = TestWorld.FreshEngine();

        public SaveRulesTests()
        {
            TestWorld.StoryDatabase("Tutorial", "Dani", "Reglas", "Tassie");
        }

        public void Dispose()
        {
            TestWorld.DeleteFolder(folder);
        }

        static StorySaveState ReadBack(string storyName)
        {
            // The as-cast gives null for anything that is not a StorySaveState; the first test
            // relies on a null result before any save exists.
            return FilesManager.LoadFile(StorySave.saveBasePath, storyName + ".story") as StorySaveState;
        }

        [Fact]
        public void NewSaveIsWrittenAndReadBack()
        {
            Assert.Null(ReadBack("Dani"));

            // Loading a story that has no save creates one and writes Dani.story under the
            // folder's Saves directory at once. Its defaults are segment 0, backgroundIndex -1 and
            // jumpGame true.
            StorySaveState created = StorySave.LoadStoryState(StoryDatabase.GetStory("Dani"), 0);

            Assert.True(File.Exists(Path.Combine(folder, "Saves", "Dani.story")));
            StorySaveState read = ReadBack("Dani");
            Assert.Equal("Dani", read.currentStory);
            Assert.Equal(0, read.currentSegment);
            Assert.Equal(created.gameWords.Select(w => w.word), read.gameWords.Select(w => w.word));
            Assert.Equal(-1, read.backgroundIndex);
            Assert.True(read.jumpGame);

            // Erasing the save folder makes the next read find nothing again.
            FilesManager.EraseFolder(StorySave.saveBasePath);
            Assert.Null(ReadBack("Dani"));
        }

        [Theory]
        [InlineData(2, 2)]
        [InlineData(9, 2)]
        [InlineData(-3, 0)]
        public void LoadStoryStateForcesAndClampsTheSegment(int asked, int expected)
        {
            Story reglas = StoryDatabase.GetStory("Reglas");
            // A stored save is loaded and still moved to the asked segment.
            StorySave.LoadStoryState(reglas, 1);
            // Reglas has three segments, so asking for 9 clamps to 2 and asking for -3 clamps to
            // 0. The segment's level range and game words then come from the clamped segment.
            StorySaveState state = StorySave.LoadStoryState(reglas, asked);

            Assert.Equal(expected, state.currentSegment);
            Assert.Equal(reglas.segments[expected].startLevel, state.currentSegmentStartLevel);
            Assert.Equal(reglas.segments[expected].finalLevel, state.currentSegmentFinalLevel);
            Assert.NotEmpty(state.gameWords);
            Assert.All(state.gameWords, w => Assert.Contains(w.word, reglas.segments[expected].lines[w.line].GameWords));
        }

        [Theory]
        [InlineData(1, 3)]
        [InlineData(2, 2)]
        [InlineData(3, 2)]
        [InlineData(4, 1)]
        [InlineData(9, 1)]
        public void SegmentStarsFollowTheTries(int tries, int stars)
        {
            // The tries map to stars as 1 → 3, 2 or 3 → 2, and 4 or more → 1; the result is
            // returned and saved as the only entry.
            StorySave.LoadStoryState(StoryDatabase.GetStory("Dani"), 0);

            Assert.Equal(stars, StorySave.SetSegmentStars(0, tries));
            Assert.Equal(new List<int> { stars }, ReadBack("Dani").stars);
        }

        [Fact]
        public void SegmentStarsKeepTheBestAndAssumeThreeBefore()
        {
            // Setting stars for segment 2 on an empty list fills the earlier segments with 3, so 5
            // tries gives [3, 3, 1]. A better score (2 tries) replaces the stored one; a worse one
            // (6 tries) is returned as 1 but does not replace it.
            StorySave.LoadStoryState(StoryDatabase.GetStory("Tassie"), 2);

            StorySave.SetSegmentStars(2, 5);
            Assert.Equal(new List<int> { 3, 3, 1 }, StorySave.SaveState.stars);

            StorySave.SetSegmentStars(2, 2);
            Assert.Equal(new List<int> { 3, 3, 2 }, StorySave.SaveState.stars);

            Assert.Equal(1, StorySave.SetSegmentStars(2, 6));
            Assert.Equal(new List<int> { 3, 3, 2 }, ReadBack("Tassie").stars);

            // A shorter list keeps the values it has and is padded with 3: [2] becomes [2, 3, 1].
            StorySave.SaveState.stars = new List<int> { 2 };
            StorySave.SetSegmentStars(2, 4);
            Assert.Equal(new List<int> { 2, 3, 1 }, StorySave.SaveState.stars);
        }

        [Theory]
        [InlineData("Reglas", new[] { 3, 3, 3 }, 3)]
        [InlineData("Reglas", new[] { 3, 2, 1 }, 2)]
        [InlineData("Tutorial", new[] { 2, 1 }, 2)]
        [InlineData("Reglas", new[] { 3, 1, 1 }, 1)]
        [InlineData("Reglas", new[] { 3, 3 }, 2)]
        public void OverallStarsRateTheWholeStory(string storyName, int[] segmentStars, int stars)
        {
            // The cases show that a segment with no stars lowers the rating: Reglas has three
            // segments, so two entries of 3 rate only 2.
            StorySaveState state = StorySave.LoadStoryState(StoryDatabase.GetStory(storyName), 0);
            state.stars = new List<int>(segmentStars);

            Assert.Equal(stars, state.Stars);
        }

        [Fact]
        public void ReadyToResetOnlyOnTheLastSegmentOfACompletedStory()
        {
            Story dani = StoryDatabase.GetStory("Dani");

            // Dani has two segments. ReadyToReset holds only after CompleteStory and only while
            // the save is on the last segment; loading segment 0 clears it and reloading segment 1
            // restores it.
            Assert.False(StorySave.LoadStoryState(dani, 1).ReadyToReset);

            StorySave.CompleteStory();
            Assert.True(StorySave.SaveState.ReadyToReset);

            Assert.False(StorySave.LoadStoryState(dani, 0).ReadyToReset);
            Assert.True(StorySave.LoadStoryState(dani, 1).ReadyToReset);
        }

        [Fact]
        public void MonsterKilledMovesTheGameWordToThePositionedWords()
        {
            StorySaveState state = StorySave.LoadStoryState(StoryDatabase.GetStory("Tassie"), 0);
            // Every game word is first acquired as a sphere so that sphereWords has entries to
            // use. Killing the first word with the first sphere then removes one entry from each
            // list and adds one positioned word with the same line and word.
            foreach (GameWord gameWord in state.gameWords) StorySave.SphereAquired(gameWord);

            GameWord killed = state.gameWords[0];
            SphereWord used = state.sphereWords[0];
            int words = state.gameWords.Length;
            int spheres = state.sphereWords.Length;

            StorySave.MonsterKilled(killed, used);

            StorySaveState read = ReadBack("Tassie");
            Assert.Equal(words - 1, read.gameWords.Length);
            Assert.Equal(spheres - 1, read.sphereWords.Length);
            PositionedWord placed = Assert.Single(read.positionedWords);
            Assert.Equal(killed.line, placed.line);
            Assert.Equal(killed.word, placed.word);
            Assert.DoesNotContain(state.gameWords, w => w == killed);
        }
    }
}
