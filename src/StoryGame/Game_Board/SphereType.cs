/*
 * Sphere kinds on the board; Normal, the zero value, is the default.
 */
namespace StoryGame.Game_Board
{
    public enum SphereType { Normal, Metal, Flavor}
}
