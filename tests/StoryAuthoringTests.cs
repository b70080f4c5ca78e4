/*
 * Parses the shipped story text into stories through TestWorld.CreateStory and
 * TestWorld.StoryDatabase, and checks the parsed fields. The theory checks the ranges that every
 * segment and line of each shipped story keeps. The facts check the tutorial's sphere budget, the
 * exact fields of one Reglas segment, and what GetStory returns after a story is replaced by name.
 */
using System;
using System.Linq;
using StoryGame.Data;
using StoryGame.Management;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// StoryDatabase.CreateStory turns the story text format into a Story and replaces one of
    /// the same name; GetStory finds it by name and by index.
    /// </summary>
    [Collection("Engine")]
    public class StoryAuthoringTests : IDisposable
    {
        readonly string folder = TestWorld.FreshEngine();

        public void Dispose()
        {
            TestWorld.DeleteFolder(folder);
        }

        [Theory]
        [InlineData("Tutorial", "Leo aprende a jugar", 2)]
        [InlineData("Dani", "Dani y el dragón dormilón", 2)]
        [InlineData("Reglas", "Las reglas del bosque", 3)]
        [InlineData("Tassie", "Tassie cruza el mar", 3)]
        public void ShippedStoryBuildsPlayableSegments(string storyName, string title, int segments)
        {
            StoryDatabase database = TestWorld.StoryDatabase();
            // The private sprites array holds only one sprite, named "Portada " plus the story
            // name, and story.sprite must be that same instance.
            Sprite cover = Sprite.Create("Portada " + storyName);
            EngineHost.SetField(database, "sprites", new Sprite[] { cover });

            Story story = TestWorld.CreateStory(database, TestWorld.StoryText(storyName));

            Assert.Equal(storyName, story.name);
            Assert.Equal(title, story.storyName);
            Assert.Same(cover, story.sprite);
            Assert.Equal(segments, story.segments.Count);

            foreach (Segment segment in story.segments)
            {
                // obstacleBoard stays a string, either "-1" or "1" to "6". Levels lie between 1
                // and 10 with the final level not below the start, the counts are positive, and
                // there are 2 to 4 lines with at least one playable word between them.
                Assert.Contains(segment.obstacleBoard, new[] { "-1", "1", "2", "3", "4", "5", "6" });
                Assert.InRange(segment.startLevel, 1, 10);
                Assert.InRange(segment.finalLevel, segment.startLevel, 10);
                Assert.True(segment.spheresPerMonster > 0 && segment.spheresPerGrab > 0 && segment.maxSpheresInStory > 0);
                Assert.InRange(segment.lines.Count, 2, 4);
                Assert.True(segment.lines.Sum(line => line.minPlayableWords) > 0, "a segment needs a game word");

                foreach (Line line in segment.lines)
                {
                    // A pool of "..." marks a line with no game words, as the Reglas line checked
                    // below shows, so there is nothing to check on it.
                    if (line.gameWordsPool == "...") continue;

                    // Every game word is one whole word of its line, and the monster indices are real.
                    Assert.All(line.GameWords, word => Assert.Single(line.Words, w => w == word));
                    // Assert.Single requires each game word to appear exactly once among the
                    // line's words; maxPlayableWords must lie between the minimum and the number
                    // of game words.
                    Assert.All(line.MonsterPool, monster => Assert.True(monster >= 0));
                    Assert.InRange(line.maxPlayableWords, line.minPlayableWords, line.GameWords.Count);
                }
            }
        }

        [Fact]
        public void TutorialSegmentsFitTheOneMonsterOfTheTutorialRun()
        {
            TestWorld.StoryDatabase("Tutorial");

            // The tutorial run has a single monster block, so its spheres must carry every word.
            foreach (Segment segment in StoryDatabase.GetStory("Tutorial").segments)
            {
                // For example, a segment with lines allowing 2 and 1 playable words needs
                // spheresPerMonster of at least 3.
                Assert.True(segment.lines.Sum(line => line.maxPlayableWords) <= segment.spheresPerMonster);
            }
        }

        [Fact]
        public void HeadersAndLinesAreReadFieldByField()
        {
            TestWorld.StoryDatabase("Reglas");
            // Index 2 is the third and last segment of Reglas.
            Segment last = StoryDatabase.GetStory("Reglas").segments[2];

            Assert.Equal("4", last.obstacleBoard);
            Assert.Equal(3, last.spheresPerMonster);
            Assert.Equal(2, last.spheresPerGrab);
            Assert.Equal(4, last.startLevel);
            Assert.Equal(5, last.finalLevel);
            Assert.Equal(8, last.maxSpheresInStory);

            Line played = last.lines[1];
            Assert.Equal("Si alguien se pierde, todos lo buscan juntos.", played.text);
            Assert.Equal(new[] { "alguien", "todos" }, played.GameWords);
            Assert.Equal(new[] { 0, 1, 2 }, played.MonsterPool);
            Assert.Equal(1, played.minPlayableWords);
            Assert.Equal(2, played.maxPlayableWords);

            Line plain = last.lines[2];
            Assert.Equal("Por eso en el bosque nadie está solo.", plain.text);
            Assert.Equal("...", plain.gameWordsPool);
            Assert.Equal("...", plain.monsterPool);
            // A line whose pools are "..." allows no playable words.
            Assert.Equal(0, plain.maxPlayableWords);
        }

        [Fact]
        public void SameNameReplacesTheStoryAndGetStoryFindsByNameAndIndex()
        {
            StoryDatabase database = TestWorld.StoryDatabase("Tutorial", "Dani");
            Story firstTutorial = StoryDatabase.GetStory("Tutorial");

            // Stories keep their load order, so Tutorial is index 0 and Dani is index 1.
            Assert.Same(firstTutorial, StoryDatabase.GetStory(0));
            Assert.Equal("Dani", StoryDatabase.GetStory(1).name);

            string retitled = TestWorld.StoryText("Tutorial").Replace("Leo aprende a jugar", "Leonor aprende a jugar");
            Story secondTutorial = TestWorld.CreateStory(database, retitled);

            // The old one is removed and the new one appended, so the two do not coexist.
            Assert.NotSame(firstTutorial, secondTutorial);
            // The replaced story's index is gone, so Dani moves to 0, the new Tutorial sits at 1,
            // index 2 throws, and an unloaded name gives null.
            Assert.Equal("Leonor aprende a jugar", StoryDatabase.GetStory("Tutorial").storyName);
            Assert.Equal("Dani", StoryDatabase.GetStory(0).name);
            Assert.Same(secondTutorial, StoryDatabase.GetStory(1));
            Assert.Throws<IndexOutOfRangeException>(() => StoryDatabase.GetStory(2));
            Assert.Null(StoryDatabase.GetStory("Tassie"));
        }
    }
}
