/*
 * Particle color choices for the story game board; Book is the default.
 */
namespace StoryGame.Game_Board
{
    public enum ParticleColors {Book, Yellow, Aqua, Blue, Pale_Blue, King_Blue, Pink, Violet}
}
