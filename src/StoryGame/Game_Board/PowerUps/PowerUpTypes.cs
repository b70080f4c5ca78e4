/*
 * Two power-up kinds for the story game board: Metal and Flavor.
 */
namespace StoryGame.Game_Board.PowerUps
{
    public enum PowerUpTypes { Metal, Flavor}
}
